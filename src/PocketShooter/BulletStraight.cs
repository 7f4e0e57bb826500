/*
 * Aims a bullet once, at fire time, and sends it along that fixed line with gravity off. Init runs
 * the base setup first because the aim reads _hitTarget, _origin and _weaponDefinition. It then
 * turns the transform toward the target, adds a per-weapon deviation, and sets the rigidbody
 * velocity along the resulting forward axis.
 */
using UnityEngine;

namespace PocketShooter
{
	/// <summary>
	/// Enables a bullet to fly in a straight line that is pointing to where it was
	/// initially fired.
	/// </summary>
	public class BulletStraight : Bullet
	{
		public override void Init( Weapon weapon, bool isCritical, string attackerID = "", int burstID = -1 )
		{
			base.Init( weapon, isCritical, attackerID, burstID );

			UpdateBulletDirection();
			UpdateRigidBody();
		}

		private void UpdateBulletDirection()
		{
			Vector3 targetPosition = CalculateTargetPosition();
			Quaternion deviationAngle = WeaponProjectile.CalculateDeviationAngle( _weaponDefinition );
			Vector3 direction = CalculateDirection( deviationAngle, targetPosition );

			_transform.forward = direction;
		}

		private Vector3 CalculateTargetPosition()
		{
			Vector3 targetPosition;

			HitTarget hitTarget = _hitTarget.GetComponent<HitTarget>();
			if( hitTarget == null )
			{
				// A target without a HitTarget component is aimed at height 1 instead of its pivot
				// height, so the shot stays level.
				targetPosition = _hitTarget.position;
				targetPosition.y = 1;
			}
			else
			{
				targetPosition = hitTarget.transform.position;
			}

			return targetPosition;
		}

		private Vector3 CalculateDirection( Quaternion deviationAngle, Vector3 targetPosition )
		{
			// The deviation rotates the origin-to-target vector before normalizing, so only the
			// direction changes, never the speed.
			Vector3 direction = deviationAngle * ( targetPosition - _origin );
			direction.Normalize();

			return direction;
		}

		private void UpdateRigidBody()
		{
			rigidbody.useGravity = false;
			// Speed is applied once here, and with gravity off the bullet keeps this velocity
			// until something else changes it.
			rigidbody.velocity = _transform.forward * _weaponDefinition.Speed;
		}
	}
}
