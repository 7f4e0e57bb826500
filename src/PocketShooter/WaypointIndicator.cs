/*
 * Shows a floor marker on a waypoint while a tracker detects it, and hides it when the waypoint is
 * the tracking unit's current one. Awake creates the marker as a child, hides it, and freezes the
 * rigidbody. On detection the component binds to the first source's MovementData and redraws on
 * each of that unit's target changes. Losing detection removes that listener and hides the marker.
 */
using UnityEngine;

namespace PocketShooter
{
    [RequireComponent(typeof(Targetable))]
    public class WaypointIndicator : MonoBehaviour
    {
        GameObject _indicator;
        Targetable _targetable;
        Waypoint _waypoint;
        TargetTracker _source;
        MovementData _movementData;

        public bool IsCurrent
        {
            get
            {
                // This is false while no tracking unit with MovementData is bound, so the marker
                // is shown in that case.
                return _movementData != null && _movementData.Waypoint == _waypoint;
            }
        }

        void Awake()
        {
            _indicator = GameObjectHelper.InstantiateResource("Game/WaypointIndicator");
            _indicator.transform.parent = transform;
            _indicator.transform.localPosition = new Vector3(0f, 0.01f, 0f);
            _waypoint = GetComponent<Waypoint>();
            Hide();

            _targetable = GetComponent<Targetable>();

            // A kinematic body with all constraints frozen keeps the waypoint from being moved by
            // physics.
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }

        void OnEnable()
        {
            _targetable.AddOnDetectedDelegate(OnDetect);
            _targetable.AddOnNotDetectedDelegate(OnNotDetect);
        }

        void OnDisable()
        {
            _targetable.RemoveOnDetectedDelegate(OnDetect);
            _targetable.RemoveOnNotDetectedDelegate(OnNotDetect);
            if (_movementData != null)
            {
                _movementData.OnTargetChanged -= OnTargetChanged;
            }
        }

        void OnDetect(TargetTracker source)
        {
            // Only the first source is kept. Later detections by other trackers still redraw, but
            // against the first source's MovementData.
            if (_source == null)
            {
                _source = source;
                _movementData = _source.GetComponent<MovementData>();
            }

            if (_movementData != null)
            {
                // Removed first, so repeated detections without a loss keep a single handler.
                _movementData.OnTargetChanged -= OnTargetChanged;
                _movementData.OnTargetChanged += OnTargetChanged;
            }
            Render();
        }

        /// <summary>
        /// The marker is hidden for the waypoint the unit is already heading to and shown for every
        /// other detected one.
        /// </summary>
        void Render()
        {
            if (IsCurrent)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        void OnTargetChanged(Transform t, bool shouldLookWhereGoing)
        {
            Render();
        }

        void OnNotDetect(TargetTracker source)
        {
            if (_movementData != null)
            {
                // The listener is removed, but the source stays bound, so a later detection reuses
                // it.
                _movementData.OnTargetChanged -= OnTargetChanged;
            }
            Hide();
        }

        public void Show()
        {
            _indicator.SetActive(true);
        }

        public void Hide()
        {
            _indicator.SetActive(false);
        }
    }
}
