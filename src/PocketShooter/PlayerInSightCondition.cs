/*
 * Detection condition bound to the Sight range, which is set before base Awake subscribes.
 */
using UnityEngine;

namespace PocketShooter
{
	[System.Serializable]
	public class PlayerInSightCondition : PlayerDetectedCondition
	{
		public override void Awake()
		{
			Range = TrackPlayerRange.Range.Sight;
			base.Awake();
		}
	}
}
