/*
 * Runs one melee attack for a unit. Init stores the definition and hooks the intro and outro
 * callbacks of the unit's melee animation, if it has one. Attack plays that animation, or calls
 * both callbacks at once when there is none. The intro deals damage in a sphere, and the outro
 * reports whether anything was hit and clears the flag for the next attack.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
	/// <summary>
	/// Responsible for the melee action of the unit.
	/// </summary>
	public class MeleeComponent : MonoBehaviour
	{
		private Transform _transform;
		private MeleeAnimation _animation;
		/// <summary>
		/// Set during the intro when any damageable collider was hit, and read and reset at the
		/// outro.
		/// </summary>
		private bool _meleeSuccess;
		private string _unitID;

		public IWeaponDefinition MeleeDefinition{ get; private set; }

		public Action OnMeleeStart = () => {};
		public Action<bool> OnMeleeFinish = ( bool a ) => {};

		public void Init( IWeaponDefinition meleeDefinition, string unitID )
		{
			MeleeDefinition = meleeDefinition;
			_unitID = unitID;

			_transform = transform;
			_meleeSuccess = false;

			AnimatorController animatorController = GetComponent<AnimatorController>();
			if( animatorController != null )
			{
				_animation = (MeleeAnimation)animatorController.Get( AnimationType.Melee );

				if( _animation != null )
				{
					_animation.OnIntro += OnMeleeIntro;
					_animation.OnOutro += OnMeleeOutro;
				}
			}
		}
	
		private void Sleep()
		{
			if( _animation != null )
			{
				_animation.OnIntro-= OnMeleeIntro;
				_animation.OnOutro-= OnMeleeOutro;
			}
		}
	
		public void Attack( Transform target )
		{
			OnMeleeStart();

			if( _animation != null )
			{
				_animation.Play();
			}
			else
			{
				// in case the unit doesn't have MeleeAnimation.
				OnMeleeIntro();
				OnMeleeOutro();
			}
		}
	
		private void OnMeleeIntro()
		{
			Vector3 attackPosition = _transform.position;
			// Player melee hits only the enemy layer, and enemy melee hits only the player layer.
			LayerMask layerMask    = MeleeDefinition.IsPlayerWeapon
								   ? LayerMaskUtil.ENEMY
								   : LayerMaskUtil.PLAYER;
			
			if( MeleeDefinition.AOERange > 0f )
			{
				// A positive AOERange selects an area attack centered on the unit, which uses
				// AOERange as the radius and plays a sound.
				Audio.PlaySFX("sfx_enm_melee", 1f, Camera.main.transform);
				DoDamage( attackPosition, MeleeDefinition.AOERange, layerMask );
			}
			else
			{
				// A single-target melee checks at height 1 with the normal Range.
				attackPosition.y = 1f;
				DoDamage( attackPosition, MeleeDefinition.Range, layerMask );
			}
		}

		private void DoDamage( Vector3 position, float range, LayerMask layerMask )
		{
			Collider[] colliders = Physics.OverlapSphere( position, 
															range,
															(int)layerMask );

			foreach( Collider collider in colliders )
			{
				// Each collider in range whose own transform has HealthData gets its own
				// TakeDamage call with the default burst id.
				HealthData healthData = collider.transform.GetComponent<HealthData>();
				if( healthData != null )
				{
					ShotInfo shotInfo    = new ShotInfo(){ AttackerID = _unitID, 
														   BurstID = ShotInfo.DEFAULT_BURST_ID };

					healthData.TakeDamage( MeleeDefinition, shotInfo );

					_meleeSuccess = true;
				}
			}
		}
	
		private void OnMeleeOutro()
		{			
			OnMeleeFinish( _meleeSuccess ); 
			_meleeSuccess = false;
		}
	}
}
