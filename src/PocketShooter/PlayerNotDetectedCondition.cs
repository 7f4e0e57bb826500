/*
 * Inverse of detection for one range of the AI's TrackPlayerRange: set true when the player is
 * lost and false when detected. Subclasses choose Range before calling base Awake; otherwise the
 * enum's default value is used.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
	[System.Serializable]
	public class PlayerNotDetectedCondition : Condition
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
			_trackPlayerRange.OnNotDetected[Range] += OnPlayerNotDetected;
			_trackPlayerRange.OnDetected[Range] += OnPlayerDetected;
		}

		public override void Sleep()
		{
			_trackPlayerRange.OnNotDetected[Range] -= OnPlayerNotDetected;
			_trackPlayerRange.OnDetected[Range] -= OnPlayerDetected;
		}

		private void OnPlayerNotDetected()
		{
			Satisfied = true;
		}

		private void OnPlayerDetected()
		{
			Satisfied = false;
		}
	}
}
