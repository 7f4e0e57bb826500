using PocketShooter.Animations;

namespace PocketShooter
{
	public class AirStrikeAnimation : Animation
	{
		/// <summary>
		/// Upper-layer call of the air strike, overlaying whatever the base layer plays.
		/// </summary>
		public AirStrikeAnimation () : base(States.Upper.AirStrike, "AirStrike", false)
		{}
	}
}
