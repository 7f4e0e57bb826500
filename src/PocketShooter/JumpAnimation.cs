/*
 * Base-layer jump. Once its state is reached, it tweens the unit 2.75 units ahead along the
 * previous waypoint's facing, fires OnIntro and stops. Sleep then searches a new path and plays
 * Run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class JumpAnimation : Animation
	{
		public JumpAnimation () : base(States.Base.Jump, "Jump", true)
		{}

		override internal IEnumerator Awake()
		{	
			yield return WaitForState(0);

			Waypoint previousWaypoint = MovementData.PreviousWaypoint;
			// With no previous waypoint, the jump heads along world forward (+Z).
			Quaternion rotation = (previousWaypoint == null) ? Quaternion.identity : previousWaypoint.transform.rotation;

			// Example: a unit at (0,0,0) with identity rotation lands at (0,0,2.75).
			Vector3 position = Controller.transform.position + (rotation * Vector3.forward) * 2.75f;
			
			yield return TweenState(position, rotation, 0, 0.765f);

			OnIntro.Invoke();

			Stop();
		}

		override internal IEnumerator Sleep()
		{	
			// The path is searched before Run plays, from the position the jump left the unit at.
			MoveToWaypoint.SearchPath();
				
			Controller.Play(AnimationType.Run);

			yield break;
		}

	}

}
