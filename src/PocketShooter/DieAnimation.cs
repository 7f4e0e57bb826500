using PocketShooter.Animations;

namespace PocketShooter
{
	public class DieAnimation : Animation
	{
		/// <summary>
		/// Base-layer death; it stops the other base-layer animations, so a dying unit no longer runs.
		/// </summary>
		public DieAnimation () : base(States.Base.Die, "Die", true)
		{}
	}
}
