/*
 * Maps shot distance to a damage percentage with three bands: near, a linear ramp, and far.
 */
using UnityEngine;

namespace PocketShooter
{
	/// <summary>
	/// Responsible for calculating distance drop off.
	/// </summary>
	public static class DistanceDropOff
	{
		public static float GetFarDamagePercentage( IWeaponDefinition weaponDefinition, float distance )
		{
			if( distance < weaponDefinition.DropOffStart )
			{
				return weaponDefinition.NearDamagePercent;
			}
			else if( distance < weaponDefinition.DropOffEnd )
			{
				// Between the two distances the ramp runs from 100 down to FarDropPercentage. For
				// example, with start 10, end 30, far 40 and distance 20: (10/20)·(40−100)+100 =
				// 70.
				return LinearNearToFar( weaponDefinition, distance );
			}

			return weaponDefinition.FarDropPercentage;
		}

		private static float LinearNearToFar( IWeaponDefinition weaponDefinition, float distance )
		{
			float result  = distance - weaponDefinition.DropOffStart;
			result       /= weaponDefinition.DropOffEnd - weaponDefinition.DropOffStart;
			result       *= weaponDefinition.FarDropPercentage - 100f;
			result       += 100f;

			return result;
		}
	}
}
