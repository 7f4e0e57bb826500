/*
 * Holds the unit in a vulnerable state for a set time. The billboard is enabled and the Vulnerable
 * animation plays, and a coroutine completes the task once the duration has passed. A
 * non-Vulnerable animation would chain back into Vulnerable when its outro fires.
 */
using System.Collections;
using UnityEngine;

namespace PocketShooter
{
	public class HopperVulnerableTask : Task
	{
		private readonly float _durationInSec;
		
		private Animation _animation;
		private BillboardAnimatorController _animatorController;
		
		public HopperVulnerableTask(double duration)
		{
			// The constructor takes milliseconds and stores seconds, so 1500 becomes 1.5.
			_durationInSec = (float)duration / 1000f;
		}
		
		public override bool IsValid()
		{
			// A zero or negative duration makes the task invalid.
			return _durationInSec > 0;
		}
		
		public override void Awake()
		{
			IsCancelable = false;
		
			_animatorController = AI.GetComponent<BillboardAnimatorController>();
			
			PSAssert.IsNotNull(_animatorController);
			
			_animatorController.EnableBillboard = true;
			
			PlayAnimation(AnimationType.Vulnerable);
			
			// The wait runs independently of the animation; the timer, not the animation's end,
			// decides completion.
			AI.StartCoroutine(WaitCloseUpComplete());			
		}
		
		private void PlayAnimation(AnimationType animType)
		{
			_animation = _animatorController.Get(animType);
			
			if (_animation == null)
			{
				Complete();
				return;
			}			
			
			// Only other animation types get the outro hook, which replays Vulnerable after they
			// finish.
			if (animType != AnimationType.Vulnerable)
			{
				_animation.OnOutro += ForceVulnerableAnimation;
			}
			
			_animation.Play();			
		}

		public override void Sleep()
		{
			// Billboarding is turned back off here because Awake turned it on.
			_animatorController.EnableBillboard = false;
		}
		
		private IEnumerator WaitCloseUpComplete()
		{
			yield return new WaitForSeconds(_durationInSec);
			OnOutro();
		}
		
		private void OnOutro()
		{
			if (_animation != null)
			{			
				_animation.OnOutro -= ForceVulnerableAnimation;
				_animation = null;
			}
			
			Complete();			
		}

		private void ForceVulnerableAnimation()
		{
			if (_animation != null)
			{
				_animation.OnOutro -= ForceVulnerableAnimation;
				_animation = null;
			}
			
			PlayAnimation(AnimationType.Vulnerable);
		}
	}
}
