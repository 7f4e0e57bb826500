using PocketShooter.Animations;

namespace PocketShooter
{
	public class AccomplishedAnimation : Animation
	{
		/// <summary>
		/// Base-layer celebration of the player at the level exit.
		/// </summary>
		public AccomplishedAnimation () : base(States.Base.Accomplished, "Accomplished", true)
		{}
	}
}
