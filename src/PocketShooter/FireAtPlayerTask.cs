/*
 * Chooses the AI's firing target. With no scientist present it always targets the player.
 * Otherwise it targets whichever of the two lies inside the cached shooting range, and makes an
 * even random pick when both do.
 */
using UnityEngine;

namespace PocketShooter
{
	internal class FireAtPlayerTask : FireTask
	{
		private const int SCIENTIST_TARGET_CHANCE = 50;
		
		private float? _shootingRange;
		private TrackPlayerRange _trackPlayerRange;

		public FireAtPlayerTask() { }
		
		protected float? ShootingRange
		{
			get
			{
				// A null range is not stored, so the lookup repeats on each read. A null range
				// also puts neither target in range, which makes the scientist the choice.
				return _shootingRange ?? (_shootingRange = PlayerRangeTrack.GetRangeFor(TrackPlayerRange.Range.Shoot));
			}
		}
		
		protected TrackPlayerRange PlayerRangeTrack 
		{ 
			get 
			{
				return _trackPlayerRange ?? (_trackPlayerRange = AI.GetComponent<TrackPlayerRange>());
			} 
		}

		protected override Transform GetTargetTransform()
		{
			if (AI.Environment.Scientist == null)
			{
				return AI.Environment.Player;
			}
			
			if (!PlayerInRange())
			{
				return AI.Environment.Scientist;
			}
			
			if (!ScientistInRange())
			{
				return AI.Environment.Player;
			}
			
			// Random.Range on ints excludes 100, so values 50 to 99 give the player and 0 to 49
			// the scientist.
			return Random.Range(0, 100) >= SCIENTIST_TARGET_CHANCE ? AI.Environment.Player : AI.Environment.Scientist;
		}
		
		protected bool ScientistInRange()
		{
			var range = ShootingRange;
			return range != null && Vector3.Distance(AI.Environment.Scientist.position, AI.gameObject.transform.position) < range;
		}
		
		protected bool PlayerInRange()
		{
			var range = ShootingRange;			
			return range != null && Vector3.Distance(AI.Environment.Player.position, AI.gameObject.transform.position) < range;
		}
	}
}
