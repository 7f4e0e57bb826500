/*
 * Enraged animation on the base layer. Its coroutine waits for its state at progress 0 and then
 * while it runs to 1. It then fires OnOutro and stops itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class EnragedAnimation : Animation
	{
		public EnragedAnimation () : base(States.Base.Enraged, "Enraged", true)
		{}

		override internal IEnumerator Awake()
		{	
			
			yield return WaitForState(0);
			yield return WaitWhileState(1);
			
			OnOutro.Invoke();

			Stop();
		}
	}
}
