using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// A projectile that flies on its rigidbody and damages what it hits. Only colliders on the layers
    /// the weapon's side may hit stop it; a unit takes the weapon's damage with the drop-off of the
    /// distance flown, anything else shows the building hit effect. It is disabled and returned to the
    /// pool on a hit (unless the weapon penetrates) or past the weapon's range.
    /// </summary>
    public abstract class Bullet : WeaponProjectile
    {
        protected Transform _hitTarget;
        protected Transform _transform;
        protected Collider _collider;

        public override void Init(Weapon weapon, bool isCritical, string attackerID = "", int burstID = -1)
        {
            base.Init(weapon, isCritical, attackerID, burstID);

            _transform = transform;
            _collider = collider;
            _hitTarget = weapon.HitTarget;
            _origin = _transform.position;
            _collider.enabled = true;

            EnableVisuals();
        }

        private void Update()
        {
            if (_collider.enabled && (_transform.position - _origin).sqrMagnitude > _rangeSqr)
            {
                BulletIsOutOfRange();
            }
        }

        protected virtual void OnCollisionEnter(Collision collision)
        {
            if (!_collider.enabled || collision == null || (_layerMask & (1 << collision.collider.gameObject.layer)) == 0)
                return;

            Vector3 point = collision.contacts[0].point;
            var healthData = collision.collider.transform.GetComponent<HealthData>();
            if (healthData == null)
            {
                EffectFactory.SpawnEffect(_weaponDefinition.VFXHitBuilding, point, default(Quaternion));
                Disable();
                return;
            }

            DamageInfo info = Damage(point, healthData, Vector3.Distance(_origin, point));

            // Damage numbers show only for player weapons, rounded up.
            if (info.TotalDmg > 0 && _weaponDefinition.IsPlayerWeapon)
            {
                EffectFactory.SpawnHitText(System.Convert.ToString(Mathf.CeilToInt(info.TotalDmg)), point,
                                           (int)info.MajorDmgType, _isCritical);
            }

            if (Global.DebugHitVFX)
            {
                EffectFactory.SpawnEffect(_isCritical ? _weaponDefinition.VFXAttackCritical : _weaponDefinition.VFXAttack,
                                          point, default(Quaternion));
            }

            if (!_weaponDefinition.Penetrate)
            {
                Disable();
            }
        }

        /// <summary>
        /// A critical bullet always crits; the distance sets the drop-off.
        /// </summary>
        protected DamageInfo Damage(Vector3 position, HealthData healthData, float distance)
        {
            var shotInfo = new ShotInfo() { AttackerID = _attackerID, BurstID = _burstID, HitLocation = position };
            float damagePercentage = DistanceDropOff.GetFarDamagePercentage(_weaponDefinition, distance);
            return healthData.TakeDamage(_weaponDefinition, shotInfo, _isCritical ? 100f : 0f, damagePercentage);
        }

        protected virtual void BulletIsOutOfRange()
        {
            Disable();
        }

        protected void Disable()
        {
            _collider.enabled = false;
            rigidbody.velocity = Vector3.zero;
            DisableVisuals();
        }
    }
}
