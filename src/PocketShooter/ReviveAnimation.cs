/*
 * Revive animation. It stops the controller's other animations and targets the closest waypoint
 * found by SceneQueries. It then waits for the revive transition and state and tweens the unit
 * onto that waypoint. After the state plays to 1, it fires OnIntro. Sleep does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class ReviveAnimation : Animation
	{
		public ReviveAnimation ()
			: base(States.Base.Revive, "Revive", false)
		{
		}

		override internal IEnumerator Awake()
		{
			Controller.StopOthers(this, false);

			MovementData.SetTarget(SceneQueries.FindClosestWaypoint(MovementData.transform.position, MovementData.WaypointsLayer, 20.0f), false);

			// Waypoint movement is switched off so only the tween moves the unit onto the target.
			MoveToWaypoint.canMove = false;

			yield return WaitForTransition(0);

			yield return WaitForState(0);

			// Uses the waypoint set just above, so the unit ends at its position and rotation.
			yield return TweenState(MovementData.Target.position, MovementData.Target.rotation, 0, 0.75f);

			yield return WaitWhileState(1);

			OnIntro.Invoke();

		}

		override internal IEnumerator Sleep()
		{
			yield break;
		}
	}
}
