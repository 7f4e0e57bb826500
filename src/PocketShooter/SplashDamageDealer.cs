/*
 * Applies one explosion's damage to one HealthData, scaled by how far the hit point is from the
 * blast.
 */
using UnityEngine;

namespace PocketShooter
{
	/// <summary>
	/// Responsible for handling splash damage for weapons (i.e. grenade)
	/// </summary>
	public static class SplashDamageDealer
	{
		private const float MIN_RANGE_FULL_DAMAGE = 1.0f;
		private const float MAX_REDUCTION_PERCENTAGE = 0.5f;

		/// <summary>
		/// Performs the splash damage and returns the result of the object being damaged.
		/// </summary>
		public static DamageInfo PerformSplashDamage( Vector3 explosionPosition,
												   Vector3 hitLocation,
												   IWeaponDefinition weaponDefinition,
												   HealthData healthData,
												   ShotInfo shotInfo )
		{
			PSAssert.Validate( weaponDefinition != null, "invalid weapon definition param" );
			PSAssert.Validate( healthData != null, "invalid health data param" );

			// Distance falloff applies only to enemy weapons. Player weapons deal 100% anywhere
			// within AOERange.
			bool isEnemyWeapon = !weaponDefinition.IsPlayerWeapon;
			float aoeRange     = weaponDefinition.AOERange;

			float distance = Vector3.Distance( hitLocation, explosionPosition );
			if( distance > aoeRange )
			{
				PSDebug.Log( "SplashDamageDealer.PerformSplashDamage - distance: {0} > aoerange: {1}", distance, weaponDefinition.AOERange );
				PSDebug.Log( "Hit location position: {0}; explosion position: {1}", hitLocation, explosionPosition );
				// A target outside the radius takes no damage and gets an empty DamageInfo.
				return new DamageInfo();
			}
			
			float reductionPercentage = 0.0f;
			if( distance > MIN_RANGE_FULL_DAMAGE )
			{
				if( isEnemyWeapon )
				{
					float newDistance = distance - MIN_RANGE_FULL_DAMAGE;
					// Reduction grows linearly from 0 at 1 unit to 50% at AOERange. For example,
					// with range 5 and distance 3: (2·0.5)/4 = 0.25, so 75% damage. The 0.5 cap
					// guards the edge.
					reductionPercentage = ( newDistance * MAX_REDUCTION_PERCENTAGE ) / ( aoeRange - MIN_RANGE_FULL_DAMAGE );
					reductionPercentage = Mathf.Min( reductionPercentage, MAX_REDUCTION_PERCENTAGE );
				}
			}

			float damagePercentage = 100.0f - reductionPercentage * 100.0f;

			// The critical chance is passed as 0, so splash damage is never critical.
			DamageInfo damageInfo = healthData.TakeDamage( weaponDefinition, 
														   shotInfo, 
														   0, // chance of critical
														   damagePercentage ); // damage percentage

			return damageInfo;
		}
	}
}
