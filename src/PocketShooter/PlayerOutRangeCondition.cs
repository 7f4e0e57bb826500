/*
 * Not-detected condition bound to the Shoot range, which is set before base Awake subscribes.
 */
using UnityEngine;

namespace PocketShooter
{
	[System.Serializable]
	public class PlayerOutRangeCondition : PlayerNotDetectedCondition
	{
		public override void Awake()
		{
			Range = TrackPlayerRange.Range.Shoot;
			base.Awake();
		}
	}
}
