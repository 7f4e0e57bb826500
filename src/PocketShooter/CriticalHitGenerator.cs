/*
 * Decides whether each hit is critical, with a chance that grows after every miss and resets on a
 * crit. Init must run first, because it turns a 0–100 probability into the base step C. For
 * example, 25 gives about 0.0962.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
	/// <summary>
	/// Object in charge of determining if current hit is crit or not.
	/// </summary>
	public class CriticalHitGenerator
	{
		private float _currentC;
		private float _hitsSinceCrit;

		public CriticalHitGenerator(){}

		public void Init( float probability )
		{
			_currentC = GenerateCValue( Mathf.Clamp( probability, 0f, 100f ) );
			_hitsSinceCrit = 0;
		}

		public bool IsCrit()
		{
			// After n non-crit hits the chance is C·(n+1). With C≈0.0962 that is 0.096, then
			// 0.192, 0.289 and so on, until a crit resets n to 0.
			float probability = _currentC + _hitsSinceCrit * _currentC;

			if( UnityEngine.Random.value < probability ) // random(0,1) < Probability
			{
				_hitsSinceCrit = 0;
				return true;
			}

			_hitsSinceCrit++;
			return false;
		}

		private float GenerateCValue( float probability )
		{
			float result  = 0f;
			result       += 0.00014306f * Mathf.Pow( probability, 2 );
			result       += 0.00000043599f * Mathf.Pow( probability, 3 );

			return result;
		}
	}
}
