/*
 * Melee attack. Awake waits an intro delay, then spawns the enemy's attack effect at the
 * animator's position plus an overridable offset, fires OnIntro and stops. Sleep waits an outro
 * delay and then fires OnOutro. The spawned effect is kept in _vfx so the next swing can despawn
 * it before spawning a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class MeleeAnimation : Animation
	{
		/// <summary>
		/// Effect from the latest swing, or null after DespawnEffect clears it.
		/// </summary>
		protected Transform _vfx;

		/// <summary>
		/// Both delays are in seconds. The default constructor sets 0.25 and 0.483; the second
		/// constructor takes them from its caller.
		/// </summary>
		protected float _timeIntro;
		protected float _timeOutro;

		public MeleeAnimation () : base(States.Base.Melee, "Melee", false)
        {
			_timeIntro = 0.25f;
			_timeOutro = 0.483f;
        }

		public MeleeAnimation (float timeIntro, float timeOutro) : base(States.Base.Melee, "Melee", false)
        {
			_timeIntro = timeIntro;
			_timeOutro = timeOutro;
        }

		override internal IEnumerator Awake()
		{
			yield return new WaitForSeconds(_timeIntro);

			// The animator's object must carry an Enemy component; its MeleeDefinition supplies
			// the attack effect.
			Enemy enemy = Animator.GetComponent<Enemy>();

			// Removes the previous swing's effect before the field is overwritten.
			DespawnEffect(ref _vfx);
			_vfx = EffectFactory.SpawnEffect(enemy.MeleeDefinition.VFXAttack, Animator.transform.position + OffsetVfxPosition(), default(Quaternion));

			OnIntro.Invoke();

			Stop();
		}

		override internal IEnumerator Sleep()
		{
			yield return new WaitForSeconds(_timeOutro);

			OnOutro.Invoke();
		}

		/// <summary>
		/// Takes the field by ref so it can null the caller's reference. A null effect is left
		/// untouched.
		/// </summary>
		protected void DespawnEffect(ref Transform effect)
		{
			if (effect != null) 
			{
				if (effect.IsSpawned())
				{
					effect.Despawn();
				}

				// Clears particles already emitted, whether or not the effect was despawned.
				if (effect.particleSystem != null)
				{
					effect.particleSystem.Clear();
                }

				effect = null;
            }
        }

		/// <summary>
		/// Subclasses override this to shift the effect from the animator's position; the default
		/// adds no offset.
		/// </summary>
		public virtual Vector3 OffsetVfxPosition()
		{
			return new Vector3(0, 0, 0);

        }

    }
}
