/*
 * Moves a dropped item toward a player target in stages, driven each frame by Update. After an
 * initial delay the drop flies to the nearest player waypoint and waits there. It switches to
 * chasing the target once the target comes within range, or when an AllDropsFlyToPlayerEvent
 * arrives. Init must supply the target and ranges, because Update does nothing while Target is
 * null. When the drop gets close enough it invokes OnReachTarget and disables itself.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
    public class IngameDropMover: MonoBehaviour
    {
        public const float MAX_SPEED = 16f;

        public Transform Target { get; private set; }
        /// <summary>
        /// Starts as an empty delegate so it can be invoked without a null check.
        /// </summary>
        public Action OnReachTarget = () => { };

        private float _range;
        private float _terminateRange;
        private float _initialWaitInSecs;

        private Transform _transform;
        private float _speed;
        private Vector3 _velocity;
        private float _startTime;
        private DropStatus _status;
        private Transform _closestPlayerWaypoint;

        private void Awake()
        {
            _transform = transform;
            _startTime = Time.time;
            // The nearest waypoint is looked up once, at spawn, and reused for the whole
            // movingToWaypoint stage.
            _closestPlayerWaypoint = SceneQueries.FindClosestWaypoint(_transform.position, LayerMask.GetMask("WaypointPlayer"), 40f);
            EventMessenger.AddListener<AllDropsFlyToPlayerEvent>(FlyToPlayer);
        }

        private void OnDestroy()
        {
            EventMessenger.RemoveListener<AllDropsFlyToPlayerEvent>(FlyToPlayer);
        }

        private void FlyToPlayer(AllDropsFlyToPlayerEvent e)
        {
            // Unsubscribing here means only the first broadcast affects this drop.
            EventMessenger.RemoveListener<AllDropsFlyToPlayerEvent>(FlyToPlayer);
            _status = DropStatus.followingPlayer;
        }

        public void Init(Transform target, float range, float terminateRange, float initialWaitInSecs)
        {
            Target = target;
            // Both ranges are stored squared so they can be compared with sqrMagnitude without a
            // square root; for example, a range of 3 is stored as 9.
            _range = range * range;
            _terminateRange = terminateRange * terminateRange;
            _initialWaitInSecs = initialWaitInSecs;
        }

        private void Update()
        {
            if (Target == null)
            {
                return;
            }

            // Target proximity overrides every other stage, including the initial wait and
            // waitingForPickup.
            if (_status != DropStatus.followingPlayer && (_transform.position - Target.position).sqrMagnitude <= _range)
            {
                _status = DropStatus.followingPlayer;
            }

            switch (_status)
            {
                case DropStatus.initialWaiting:
                    {
                        if (Time.time - _startTime >= _initialWaitInSecs)
                        {
                            //move to player waypoint position
                            _status = DropStatus.movingToWaypoint;
                        }
                        break;
                    }
                case DropStatus.movingToWaypoint:
                    {
                        LerpToward(_closestPlayerWaypoint);

                        if (CloseEnoughTo(_closestPlayerWaypoint))
                        {
                            _status = DropStatus.waitingForPickup;
                        }
                        break;
                    }
                case DropStatus.waitingForPickup:
                    {
                        break;
                    }
                case DropStatus.followingPlayer:
                    {
                        LerpToward(Target);

                        if (CloseEnoughTo(Target))
                        {
                            OnReachTarget();
                            // Disabling stops further Update calls, so OnReachTarget fires once.
                            enabled = false;
                        }
                        break;
                    }
            }
        }

        private void LerpToward(Transform target, float constantVelocityFactor = -1f)
        {
            if (constantVelocityFactor < 0)
            {
                // Speed eases toward MAX_SPEED instead of jumping to it. At about 60 fps, t ≈ 0.05
                // gives a smoothstep weight of 0.00725, so speed rises from 0 to roughly 0.116 on
                // the first frame.
                _speed = Mathf.SmoothStep(_speed, MAX_SPEED, Time.smoothDeltaTime * 3f);
            }
            else
            {
                _speed = constantVelocityFactor;
            }
            
            _velocity = target.position - _transform.position;
            // The direction is normalized so step length depends only on _speed, not on the
            // remaining distance.
            _velocity.Normalize();
            _velocity *= _speed;

            _transform.position += _velocity * Time.smoothDeltaTime;
        }

        private bool CloseEnoughTo(Transform target)
        {
            return (_transform.position - target.position).sqrMagnitude <= _terminateRange;
        }
    }
}
