/*
 * Binds the base-layer Idle state and adds no coroutine behaviour of its own.
 */
using UnityEngine;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class IdleAnimation : Animation
	{
		public IdleAnimation () : base(States.Base.Idle, "Idle", true)
		{}
	}
}
