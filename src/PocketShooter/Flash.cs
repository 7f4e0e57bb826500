/*
 * Hides a one-shot effect object by deactivating it once its particles finish. The particle system
 * is looked up on every enable, first on the object itself and then on its first child that has
 * one. An object without particles is hidden after one physics step.
 */
using UnityEngine;
using System.Collections;

namespace PocketShooter
{
	public class Flash : MonoBehaviour
	{
		private ParticleSystem _particleSystem;
		private WaitForFixedUpdate _wait;

		private void OnEnable()
		{
			_particleSystem = particleSystem;

			if ( _particleSystem == null )
			{
				foreach( Transform child in transform )
				{
					if( child.particleSystem != null )
					{
						_particleSystem = child.particleSystem;
						break;
					}
				}
			}

			if( _wait == null )
			{
				_wait = new WaitForFixedUpdate();
			}

			StartCoroutine( Hide() );
		}

		private IEnumerator Hide()
		{
			if( _particleSystem != null )
			{
				// IsAlive stays true while any particle is still alive, so the object is
				// deactivated only after the last one dies.
				while( _particleSystem.IsAlive() )
				{
					yield return null;
				}

				gameObject.SetActive( false );
			}
			else
			{
				yield return _wait;
				gameObject.SetActive( false );
			}
		}
	}
}
