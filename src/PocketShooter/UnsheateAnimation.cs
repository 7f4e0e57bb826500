/*
 * Unsheathe animation on the upper layer: it runs its intro, waits while its state plays, then
 * stops itself; Sleep runs only the outro.
 */
namespace PocketShooter {
	public class UnsheateAnimation : Animation 
	{
		public UnsheateAnimation ()
			: base(Animations.States.Upper.Unsheate, "Unsheathe", false)
		{
		}

		override internal System.Collections.IEnumerator Awake ()
		{
			OnIntro ();
			yield return new UnityEngine.WaitForSeconds(.0000001f);
			yield return WaitWhileState(1f, -1);
			Stop ();
		}
		
		override internal System.Collections.IEnumerator Sleep ()
		{
			OnOutro ();
			yield break;

		}
	}
}
