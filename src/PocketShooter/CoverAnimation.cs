using PocketShooter.Animations;

namespace PocketShooter
{
	public class CoverAnimation : Animation
	{
		/// <summary>
		/// Base-layer crouch behind cover; UnitController shrinks the collider while it plays.
		/// </summary>
		public CoverAnimation () : base(States.Base.Cover, "Cover", true)
		{}
	}
}
