/*
 * Moves the AI to a waypoint chosen by a named strategy. Awake picks the waypoint, makes the unit
 * invulnerable and plays the teleport animation, whose intro event starts a coroutine that moves
 * the unit at a fixed speed each physics step. When the distance travelled reaches the
 * start-to-target distance, the unit snaps onto the waypoint. FinishMoving then restores
 * vulnerability, cancelability and idle, and completes the task. With no waypoint the task
 * completes at once, and a waypoint equal to the current movement target skips the animation.
 */
using System.Collections;
using UnityEngine;

namespace PocketShooter 
{
    public class TeleportTask : Task 
    {
        private readonly string _strategy;
        private MovementData _movementData;
        private Transform _target;
        private TeleportAnimation _animation;

        private AnimatorController _animatorController;
        private Unit _unit;

        private Transform _transform;
        private Vector3 _start;
        private float _distance;
        private Vector3 _velocity;

        public TeleportTask(string strategy) 
        {
            _strategy = strategy;
        }

        public override bool IsValid() 
        {
            return WaypointsContext.IsValidStrategy(_strategy);
        }

        public override void Awake() 
        {
            _unit = AI.GetComponent<Unit>();
            PSAssert.Validate(_unit != null, "invalid unit component");

            _animatorController = AI.GetComponent<AnimatorController>();
            PSAssert.IsNotNull(_animatorController);

            _target = WaypointsContext.Choose(AI, _strategy);

            // No waypoint is available, so the task completes without changing invulnerability or
            // cancelability.
            if (_target == null) 
            {
                Complete();
                return;
            }
            
            IsCancelable = false;

            _movementData = AI.GetComponent<MovementData>();

            // The unit is already at or heading to this waypoint, so finishing directly skips the
            // invulnerable window and the animation.
            if (_target == _movementData.Target) 
            {
                FinishMoving();
                return;
            }
            
            _unit.Invulnerable = true;

            _animation = (TeleportAnimation) _animatorController.Get(AnimationType.Teleport);
            // Movement starts only when the animation raises OnIntro. Sleep removes this handler.
            _animation.OnIntro += OnIntro;
            _animation.Play();
        }

        private void OnIntro() 
        {
            StartMoving();
        }

        private void StartMoving() 
        {
            _transform = AI.transform;

            _start = _transform.position;
            // The loop compares the distance travelled from _start with this value, so it ends on
            // the first step that reaches or passes the waypoint.
            _distance = Vector3.Distance(_target.position, _start);
            _velocity = _target.position - _start;
            _velocity.Normalize();
            // The speed is fixed at 25 units per second. For example, a 10-unit jump with a 0.02 s
            // fixed step moves 0.5 units per step and ends after about 20 steps.
            _velocity *= 25f;

            AI.StartCoroutine(FixedUpdate());
        }

        private IEnumerator FixedUpdate() 
        {
            var wait = new WaitForFixedUpdate();

            while (true) 
            {
                _transform.position += _velocity * Time.fixedDeltaTime;

                if (Vector3.Distance(_transform.position, _start) >= _distance) 
                {
                    // Snapping removes any overshoot from the last step. Recording the waypoint as
                    // the movement target means a later teleport to the same waypoint takes the
                    // shortcut in Awake.
                    _transform.position = _target.position;
                    _movementData.SetTarget(_target, true);
                    break;
                }

                yield return wait;
            }

            FinishMoving();
        }

        private void FinishMoving() 
        {
            IsCancelable = true;
            // The unit turns to face the player on arrival.
            _unit.gameObject.transform.LookAt(AI.Environment.Player);
            _unit.Invulnerable = false;

            if (!_animatorController.IsPlaying(AnimationType.Aim))
                _animatorController.Play(AnimationType.Idle);

            Complete();
        }

        public override void Sleep() 
        {
            if (_animation != null)
                _animation.OnIntro -= OnIntro;
        }
    }
}
