/*
 * Hides the hopper's marker, then completes once the cover animation reaches its intro. If there
 * is no cover animation, or it is already playing, the task completes at once. The task cannot be
 * cancelled.
 */
using UnityEngine;

namespace PocketShooter
{
	public class HopperCoverTask : Task
	{
		private Animation _coverAnimation;		
		
		public HopperCoverTask() { }
		
		public override bool IsValid()
		{
			return true;
		}
		
		public override void Awake()
		{
			IsCancelable = false;
			GoInCover();
		}
		
		private void GoInCover()
		{
			var controller = AI.GetComponent<HopperController>();
			
			controller.SetMarkerState(false, Color.green);

			_coverAnimation = controller.Get(AnimationType.Cover);
			
			if (_coverAnimation != null && !_coverAnimation.IsPlaying)
			{
				_coverAnimation.OnIntro += OnIntro;
				_coverAnimation.Play();				
				return;
			}
			
			OnIntro();			
		}
	
		private void OnIntro()
		{
			// This check lets the direct call, made when no animation was subscribed, complete
			// without touching a null.
			if (_coverAnimation != null)
			{
				_coverAnimation.OnIntro -= OnIntro;
			}
			
			Complete();			
		}
	}
}
