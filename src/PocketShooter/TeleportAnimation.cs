/*
 * Teleport animation that raises a TeleporterEffect's Slice value on Awake and lowers it on Sleep.
 * It switches the effect's ball on during the rise and off as the fall begins. Without the effect,
 * it just runs the intro.
 */
namespace PocketShooter {
	public class TeleportAnimation : Animation 
	{	
		private const float SLICE_FX_SPEED_FACTOR = 1.5f;
		private const float SLICE_FX_MAX_TRESHOLD = 0.99f;
		private const float SLICE_FX_ACTIVATE_TRESHOLD = 0.7f;
		private const float SLICE_FX_MIN_TRESHOLD = 0.01f;
		
		private TeleporterEffect _effect;

		public TeleportAnimation ()
			: base(Animations.States.NullState, "Teleport", true)
		{
		}

		override internal System.Collections.IEnumerator Awake ()
		{
			_effect = Animator.GetComponent<TeleporterEffect>();
			if (_effect == null) {
				OnIntro ();
				yield break;
			}
			float slice = _effect.Slice;
			while (slice < SLICE_FX_MAX_TRESHOLD)
			{
				// At 1.5 per second with smoothDeltaTime 0.02, a slice starting at 0 gains 0.03 a
				// frame and passes 0.7 after 24 frames.
				slice += SLICE_FX_SPEED_FACTOR * UnityEngine.Time.smoothDeltaTime;
				_effect.Slice = slice;
				yield return null;
				if (slice > SLICE_FX_ACTIVATE_TRESHOLD && !_effect.Ball.activeSelf)
				{
					_effect.Ball.SetActive(true);
					OnIntro ();
					yield break;
				}
			}
			OnIntro ();
		}
		
		override internal System.Collections.IEnumerator Sleep ()
		{
			if (_effect != null) {
				_effect.Ball.SetActive(false);
				float slice = _effect.Slice;
				while (slice > SLICE_FX_MIN_TRESHOLD)
				{
					slice -= SLICE_FX_SPEED_FACTOR * UnityEngine.Time.smoothDeltaTime;
					_effect.Slice = slice;
					yield return null;
				}
			}
			OnOutro ();
		}
	}
}
