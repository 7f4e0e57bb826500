/*
 * Carries who fired a shot, its burst id, where it hit and a chain-kill flag.
 */
using UnityEngine;

namespace PocketShooter
{
	/// <summary>
	/// Information about a single shot.
	/// </summary>
	public struct ShotInfo
	{
		public string AttackerID;
		public int BurstID;
		public Vector3 HitLocation;
		public bool ChainKill;

		public static int DEFAULT_BURST_ID = -1;

		public static ShotInfo GetDefault()
		{
			// A plain new struct would have BurstID 0, so the default explicitly uses
			// DEFAULT_BURST_ID.
			return new ShotInfo(){ BurstID = DEFAULT_BURST_ID };
		}
	}
}
