/*
 * Becomes satisfied when the AI's TrackPlayerClearShot reports losing its clear shot. It
 * subscribes on Awake and unsubscribes on Sleep, and nothing here resets it.
 */
using UnityEngine;

namespace PocketShooter
{
	[System.Serializable]
	public class PlayerOutClearShotCondition : Condition 
	{
		private TrackPlayerClearShot _trackPlayerShoot;

		public override void Awake()
		{
			_trackPlayerShoot = AI.GetComponent<TrackPlayerClearShot>();
			_trackPlayerShoot.OnNotDetected += OnNotDetected;
		}

		public override void Sleep()
		{
			_trackPlayerShoot.OnNotDetected -= OnNotDetected;
		}

		private void OnNotDetected()
		{
			Satisfied = true;
		}
	}
}
