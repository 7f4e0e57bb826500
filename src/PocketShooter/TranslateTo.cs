/*
 * Slides its transform in a straight line from where it stands to a target. The travel time is set
 * by the speed, and progress is shaped by an easing function. Awake disables the component, so
 * Update only runs after Launch. Launch checks its inputs, caches the direction and distance, and
 * computes endTime as distance divided by speed. Update advances time, places the transform at the
 * eased distance along the line, and on arrival disables itself and raises OnReachTarget.
 */
using UnityEngine;

namespace PocketShooter
{
    public class TranslateTo : MonoBehaviour
    {
        Transform _cachedTransform;

        public delegate double EasingFunc(double t, double b, double c, double d);

        Vector3 source;
        Vector3 target;

        Vector3 distanceNormalized;
        float distance;
        float distanceTresholdSquared;

        float startTime;
        float currentTime;
        float endTime;

        EasingFunc easingFunction;

        public System.Action OnReachTarget = () => { };

        void Awake()
        {
            _cachedTransform = transform;
            easingFunction = Ease.Linear;
            // Disabled at start so Update does nothing until Launch sets a source and target.
            enabled = false;
        }

        public void Launch(Vector3 target_, float speed, EasingFunc easingFunction_, float distanceTreshold_)
        {
            easingFunction = easingFunction_;

            PSAssert.Validate(easingFunction != null, "invalid easing function");

            // The threshold is squared so Update can compare against sqrMagnitude without a square
            // root. For example, 0.5 becomes 0.25.
            distanceTresholdSquared = distanceTreshold_ * distanceTreshold_;

            PSAssert.Validate(distanceTresholdSquared > 0, "distance treshold should be greater than zero");

            source = _cachedTransform.position;
            target = target_;

            var distanceVector = target - source;

            distance = distanceVector.magnitude;

            PSAssert.Validate(distance > 0, "distance between source and target should be greater than zero");

            distanceNormalized = distanceVector;
            distanceNormalized.Normalize();

            startTime = 0f;
            currentTime = startTime;

            PSAssert.Validate(speed > 0, "speed must be greater than zero");

            // Duration in seconds. For example, a distance of 10 at speed 4 gives an endTime of
            // 2.5.
            endTime = distance / speed;

            PSAssert.Validate(endTime > startTime, "end time must be greater than start time");

            enabled = true;
        }

        public float Duration()
        {
            return endTime;
        }

        void Update()
        {
            currentTime += Time.smoothDeltaTime;
            // Time is clamped so the easing function is never evaluated past endTime.
            currentTime = Mathf.Min(currentTime, endTime);

            // The easing gets elapsed time, start 0, change equal to the total distance, and
            // duration endTime. Its result is used as the distance travelled along the line.
            var lerpFactor = (float)easingFunction(currentTime, 0f, distance, endTime);

            _cachedTransform.position = source + (distanceNormalized * lerpFactor);

            // The component disables itself before the callback fires, so a handler may call
            // Launch again and re-enable it.
            if ((_cachedTransform.position - target).sqrMagnitude < distanceTresholdSquared)
            {
                enabled = false;
                OnReachTarget();
            }
        }
    }
}
