/*
 * Torso hit reaction that is timed by the clock, not by its state. After a fixed 0.45 seconds it
 * fires OnIntro and stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class GetHitAnimation : Animation
	{
		public GetHitAnimation ()
			: base(States.Torso.GetHit, "GetHit", false)
		{}

		override internal IEnumerator Awake()
		{
			yield return new WaitForSeconds(0.45f);

			OnIntro.Invoke();

			Stop();
		}
	}
}
