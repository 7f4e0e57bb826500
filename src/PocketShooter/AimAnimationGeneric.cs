namespace PocketShooter
{
	/// <summary>
	/// The aim of the generic (state-based) character animators.
	/// </summary>
	public class AimAnimationGeneric : AimAnimation
	{
	}
}
