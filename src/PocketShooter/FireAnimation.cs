/*
 * Binds the upper-body Fire state and adds no coroutine of its own.
 */
using PocketShooter.Animations;

namespace PocketShooter
{
	public class FireAnimation : Animation
	{
		public FireAnimation () : base(States.Upper.Fire, "Fire", false)
		{}
	}
}
