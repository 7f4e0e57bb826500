/*
 * Moves the AI toward the player, switching between running and standing depending on whether the
 * distance is within a threshold. Awake caches the components and the player transform, and Update
 * re-checks the distance every tick. Run and Stand each check the current movement target first,
 * so repeated calls don't subscribe twice or replay animations. Reaching the target through the
 * movement event also stands the unit, and Sleep stands it when the task ends.
 */
using UnityEngine;

namespace PocketShooter 
{
    public class SeekTask : Task 
    {
        private readonly float    _closenessTreshold;
        private AnimatorController _animatorController;
        private Transform         _target;
        private Transform         _transform;
        private MovementData      _movementData;
        private bool              _shouldLookWhereGoing;

        /// <summary>
        /// The default threshold is 2 units, and the unit faces its direction of travel.
        /// </summary>
        public SeekTask() : this(2, true) 
        {
        }

        public SeekTask(double closenessTreshold) : this(closenessTreshold, true) 
        {
        }

        public SeekTask(bool shouldLookWhereGoing) : this(2, shouldLookWhereGoing) 
        {
        }

        public SeekTask(double closenessTreshold, bool shouldLookWhereGoing) 
        {
            _closenessTreshold = (float) closenessTreshold;
            _shouldLookWhereGoing = shouldLookWhereGoing;
        }

        public override bool IsValid() 
        {
            // Zero is accepted, but then the closeness check passes only when the distance is
            // exactly 0.
            return _closenessTreshold >= 0;
        }

        public override void Awake() 
        {
            _animatorController = AI.GetComponent<AnimatorController>();
            _target      = AI.Environment.Player;
            _transform      = AI.transform;

            _movementData   = AI.GetComponent<MovementData>();

            if (!IsAlreadyCloseEnough()) 
                Run();
        }

        public override void Update() 
        {
            if (IsAlreadyCloseEnough()) 
                Stand();
            else 
                Run();
        }

        public override void Sleep() 
        {
            Stand();
        }

        protected void Run() 
        {
            // The unit is already heading for the player, so returning here keeps the
            // OnTargetReached handler from being added a second time.
            if (_movementData.Target == _target)
                return;

            _movementData.OnTargetReached += OnTargetReached;
            _movementData.SetTarget(_target, _shouldLookWhereGoing);

            if (_animatorController != null)
                _animatorController.Play(AnimationType.Run);
        }

        protected void Stand() 
        {
            // There is nothing to stop. This also skips removing the handler and playing idle when
            // Run was never called.
            if (_movementData.Target == null)
                return;

            _movementData.SetTarget(null, _shouldLookWhereGoing);
            _movementData.OnTargetReached -= OnTargetReached;

            if (_animatorController == null)
                return;
            
            _animatorController.Stop(AnimationType.Run);

            // Idle is skipped while the unit is aiming, so the aim animation keeps playing.
            if (!_animatorController.IsPlaying(AnimationType.Aim))
                _animatorController.Play(AnimationType.Idle);
        }

        private void OnTargetReached(Transform transform) 
        {
            Stand();
        }

        protected bool IsAlreadyCloseEnough() 
        {
            // Distance is in world units. For example, a player 1.5 units away counts as close
            // under the default threshold of 2.
            return Vector3.Distance(_target.position, _transform.position) <= _closenessTreshold;
        }
    }
}
