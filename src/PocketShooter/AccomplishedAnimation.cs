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

		/// <summary>
		/// Like the unsheathe, it waits until its state has played through and stops itself, so
		/// the exit goes on with OnStop.
		/// </summary>
		override internal System.Collections.IEnumerator Awake ()
		{
			OnIntro ();
			yield return new UnityEngine.WaitForSeconds(.0000001f);
			yield return WaitWhileState(1f, -1);
			Stop ();
		}
	}
}
