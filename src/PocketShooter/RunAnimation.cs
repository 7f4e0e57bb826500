/*
 * Base-layer run. Awake either redirects to Jump or enables waypoint movement, and when the unit
 * is leaving cover it restores steering and then speed in two steps. Movement tuning comes from
 * the UnitController's MovableDefinition. Sleep disables movement and clears the animator's Run
 * flag.
 */
using System.Collections;
using UnityEngine;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class RunAnimation : Animation
	{	
		/// <summary>
		/// In degrees. A heading within this of the previous waypoint's facing counts as a straight
		/// jump over cover.
		/// </summary>
		const float JUMP_ANGLE = 5.0f;

		protected IMovableDefinition _movableDefinition;

		public RunAnimation () : base(States.Base.Run, null, true)
		{}

		override internal IEnumerator Awake()
		{
			_movableDefinition = ((UnitController)Controller).MovableDefinition;

			// Movement stays off until the jump check has passed, so the unit does not start
			// walking before a possible Jump.
			MoveToWaypoint.canMove = false;

			Transform target = MovementData.Target;
			Vector3 position = Controller.transform.position;

			// The jump check applies only when the unit is in or entering Cover and has a previous
			// waypoint.
			if (MovementData.PreviousWaypoint != null && Controller.IsStateOrTransition(States.Base.Cover))
			{
				Quaternion direction = Quaternion.LookRotation(target.position - position, Vector3.up);
				float angle = Quaternion.Angle(direction, MovementData.PreviousWaypoint.transform.rotation);
				if (angle < JUMP_ANGLE)
				{
					// Only targets with greater world Z trigger a jump. Example: a 3 degree
					// heading difference with the target at z 10 and the unit at z 4 plays Jump
					// and ends this coroutine.
					if (target.position.z > position.z)
					{
						Controller.Play(AnimationType.Jump);
						yield break;
					}
				}		
			}

			Animator.SetBool("Run", true);

			MoveToWaypoint.canMove = true;
			
			// Only an actual Cover state, not a transition into it, runs the ramp-up.
			if (CurrentStateInfo.nameHash == States.Base.Cover.NameHash)
			{	
				yield return GetOutOfCover();
			}

			OnIntro.Invoke();
		}

		private IEnumerator GetOutOfCover()
		{
			// Zero speed and turning hold the unit still while the cover state keeps playing.
			MoveToWaypoint.speed = 0;
			MoveToWaypoint.turningSpeed = 0;

			float startTime = CurrentStateInfo.normalizedTime;

			// Offsets are in normalizedTime, where 1.0 is one full play of the clip. Example: a
			// start at 2.3 gives 2.300125 for turning and 2.375 for running.
			float turnTime = startTime + 0.000125f;
			float runTime = startTime + 0.075f;

			yield return WaitWhileState(turnTime, States.Base.Cover.NameHash);
			
			MoveToWaypoint.turningSpeed = _movableDefinition.RotationSpeed();

			// Speed returns only after turning has resumed, so the unit faces its path before
			// moving.
			yield return WaitWhileState(runTime, States.Base.Cover.NameHash);

			MoveToWaypoint.speed = _movableDefinition.Speed();
			MoveToWaypoint.turningSpeed = _movableDefinition.RotationSpeed();
		}
		
		override internal IEnumerator Sleep()
		{
			MoveToWaypoint.canMove = false;
			Animator.SetBool("Run", false);
			yield break;
		}

	}
}
