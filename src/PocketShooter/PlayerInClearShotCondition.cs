/*
 * Becomes satisfied when the AI's TrackPlayerClearShot reports a clear shot. It subscribes on
 * Awake and unsubscribes on Sleep, and nothing here resets it.
 */
using UnityEngine;

namespace PocketShooter
{
	[System.Serializable]
	public class PlayerInClearShotCondition : Condition 
	{
		private TrackPlayerClearShot _trackPlayerShoot;

		public override void Awake()
		{
			_trackPlayerShoot = AI.GetComponent<TrackPlayerClearShot>();
			_trackPlayerShoot.OnDetected += OnDetected;
		}

		public override void Sleep()
		{
			_trackPlayerShoot.OnDetected -= OnDetected;
		}

		private void OnDetected()
		{
			Satisfied = true;
		}
	}
}
