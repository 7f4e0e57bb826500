namespace PocketShooter
{
	/// <summary>
	/// The aim of the blend-tree character animator.
	/// </summary>
	public class AimAnimationBlendTree : AimAnimation
	{
	}
}
