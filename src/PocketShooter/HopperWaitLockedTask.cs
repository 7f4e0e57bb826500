/*
 * Shows the red marker, then runs the inherited timed wait for the given milliseconds.
 */
using UnityEngine;

namespace PocketShooter
{
	public class HopperWaitLockedTask : WaitTask
	{
		public HopperWaitLockedTask(int ms) : base(ms){ }
		
		public override void Awake()
		{
			var controller = AI.GetComponent<HopperController>();
			controller.SetMarkerState(true, Color.red);
			AI.StartCoroutine(Wait());			
		}
	}
}
