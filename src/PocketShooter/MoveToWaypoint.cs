/*
 * Moves a unit along a pathfinding route toward the transform that MovementData names as its
 * target. Init copies speed and turning speed from the definition, picks the walk or fly graph
 * mask, subscribes to target changes, and adds funnel and smoothing modifiers if they are missing.
 * Each target change starts a path search and lets the unit move again. When the base class
 * reports the path end and the real target lies within endReachedDistance, movement stops and
 * MovementData's OnTargetReached is raised.
 */
using UnityEngine;

namespace PocketShooter
{
    [RequireComponent(typeof(MovementData))]
    [RequireComponent(typeof(Seeker))]
    public class MoveToWaypoint : AIPath
    {
        public const int WALK_PATH = -1;
        public const int FLY_PATH = 2;

        MovementData _movementData;

        public Vector3 TargetDirection { get { return targetDirection; } }

        public void Init(IMovableDefinition definition)
        {
            // The path is searched again at this interval, so a moving target is followed.
            repathRate = 0.5f;

            speed = definition.Speed();
            turningSpeed = definition.RotationSpeed();
            
            GraphMask = !definition.CanFly() ? WALK_PATH : FLY_PATH;

            _movementData = GetComponent<MovementData>();
            _movementData.OnTargetChanged += OnTargetChanged;

            // Modifiers already on the object are kept, so calling Init again does not stack
            // duplicates.
            if(GetComponent<FunnelModifier>() == null)
            {
                this.AddComponent<FunnelModifier>();
            }

            if(GetComponent<SimpleSmoothModifier>() == null)
            {
                var smoother = this.AddComponent<SimpleSmoothModifier>();
                smoother.uniformLength = false;
                smoother.strength = 1f;
            }

        }

        void OnDisable()
        {
            _movementData.OnTargetChanged -= OnTargetChanged;
        }

        void OnTargetChanged(Transform t, bool shouldLookWhereGoing)
        {
            target = t;
            SearchPath();
            canMove = true;
            ShouldLookWhereGoing = shouldLookWhereGoing;
        }

        public override void SearchPath()
        {
            if (target == null)
            {
                return;
            }
            base.SearchPath();
        }

        public override void OnTargetReached(Vector3 targetPosition)
        {
            if (target == null)
            {
                return;
            }
            // The reached point can differ from the target's current position if the target moved.
            // The unit only stops when it is within endReachedDistance of where the target is now.
            if (Vector3.Distance(targetPosition, target.position) <= endReachedDistance)
            {
                canMove = false;
                _movementData.OnTargetReached(target);
            }
        }
    }
}
