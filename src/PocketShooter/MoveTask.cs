/*
 * Moves the AI to a waypoint and completes on arrival. The waypoint comes either from a named
 * strategy resolved through WaypointsContext or from an index into the AI's own target waypoints.
 * Run plays while moving; on arrival the task switches to Idle unless Aim is playing.
 */
using UnityEngine;

namespace PocketShooter
{
	public class MoveTask : Task
	{
		private MovementData _movementData;
		
		private readonly string _strategy;
		private readonly int _targetWaypointIndex;
		
		private AnimatorController _animatorController;
		private bool _shouldLookWhereGoing;
		
		/// <summary>
		/// A strategy-built task leaves the index at 0, which is then never read.
		/// </summary>
		public MoveTask(string strategy) : this(strategy, true) { }
		
		public MoveTask(string strategy, bool shouldLookWhereGoing)
		{
			_strategy = strategy;
			_shouldLookWhereGoing = shouldLookWhereGoing;
		}
		
		public MoveTask(int targetWaypointIndex) : this(targetWaypointIndex, true) { }
		
		/// <summary>
		/// An index-built task leaves the strategy null, which routes GetTargetTransform to the
		/// index.
		/// </summary>
		public MoveTask(int targetWaypointIndex, bool shouldLookWhereGoing)
		{
			_targetWaypointIndex = targetWaypointIndex;
			_shouldLookWhereGoing = shouldLookWhereGoing;
		}
		
		public override bool IsValid()
		{
			return string.IsNullOrEmpty(_strategy) || WaypointsContext.IsValidStrategy(_strategy);
		}
		
		public override void Awake()
		{
			_animatorController = AI.GetComponent<AnimatorController>();
			var target = GetTargetTransform();

            if (target == null)
            {
                Complete();
                return;
            }
			
			IsCancelable = true;
            _movementData = AI.GetComponent<MovementData>();			
			
			// If the movement target is already this transform, arrival is handled at once rather
			// than by setting the target again.
			if (target == _movementData.Target)
			{
				OnTargetReached(target);
				return;
			}
			
			_animatorController.Play(AnimationType.Run);			
			// The handler is attached before SetTarget, so an arrival reported during that call is
			// still caught.
			_movementData.OnTargetReached += OnTargetReached;
			_movementData.SetTarget(target, _shouldLookWhereGoing);
		}

		private Transform GetTargetTransform()
		{
			// A null or empty strategy uses the index, as IsValid accepts.
			return string.IsNullOrEmpty(_strategy) ? AI.TargetWaypoints[_targetWaypointIndex].transform : WaypointsContext.Choose(AI, _strategy);
		}

	    public override void Sleep()
	    {
	        // Awake can return before this field is set, when the target is null, so the check
	        // prevents a null dereference.
	        if (_movementData != null)
	        {
	            _movementData.OnTargetReached -= OnTargetReached;
	        }
	    }
		
		private void OnTargetReached(Transform transform)
		{
			IsCancelable = true;
					
			_animatorController.Stop(AnimationType.Run);
			
			// Idle is skipped while aiming so that it does not replace the Aim animation.
			if (!_animatorController.IsPlaying(AnimationType.Aim))
			{
				_animatorController.Play(AnimationType.Idle);
			}
			
            Complete();
		}
	}
}
