/*
 * Follows one detection range of the AI's TrackPlayerRange, set true on detection and false on
 * loss. Subclasses choose Range before calling base Awake; otherwise the enum's default value is
 * used.
 */
using UnityEngine;

namespace PocketShooter
{
	[System.Serializable]
	public class PlayerDetectedCondition : Condition 
	{
		[System.NonSerialized]
		private TrackPlayerRange _trackPlayerRange;
		[System.NonSerialized]
		protected TrackPlayerRange.Range Range;

		public override void Awake()
		{
			_trackPlayerRange = AI.GetComponent<TrackPlayerRange>();
			// Events are indexed by range, so only this range reaches the handlers; Sleep must
			// remove them from the same range.
			_trackPlayerRange.OnDetected[Range] += OnPlayerDetected;
			_trackPlayerRange.OnNotDetected[Range] += OnPlayerNotDetected;
		}

		public override void Sleep()
		{
			_trackPlayerRange.OnDetected[Range] -= OnPlayerDetected;
			_trackPlayerRange.OnNotDetected[Range] -= OnPlayerNotDetected;
		}

		private void OnPlayerDetected()
		{
			Satisfied = true;
		}

		private void OnPlayerNotDetected()
		{
			Satisfied = false;
		}
	}
}
