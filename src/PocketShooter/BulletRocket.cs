/*
 * A rocket projectile that aims at its target, flies straight without gravity and deals area
 * damage where it lands. Init aims at the cover point of a target standing near its waypoint, or
 * at a raised point on the target, then adds a random deviation and sets the velocity. A collision
 * (when AOERange is positive) and running out of range both lead to Damage and CreateHitEffect.
 */
using UnityEngine;

namespace PocketShooter
{
    public class BulletRocket : Bullet
    {
        /// <summary>
        /// When true, Init returns right after the base setup, so no aiming, deviation, gravity
        /// change or velocity is applied here.
        /// </summary>
        protected bool _isGrenade = false;

        public override void Init(Weapon weapon, bool isCritical, string attackerID = "", int burstID = -1)
        {
            // The isCritical argument is ignored and false is passed on, which the assert below
            // relies on.
            base.Init(weapon, false, attackerID, burstID);

            PSAssert.Validate(!_isCritical, "rockets can't be critical hits");

            if (_isGrenade)
                return;

            bool mounted = false;
            // Aim is changed only when the target has no HitTarget component; otherwise the
            // current forward is kept.
            if (_hitTarget.GetComponent<HitTarget>() == null)
            {
                var movementData = _hitTarget.GetComponent<MovementData>();
                if (movementData != null && movementData.Waypoint != null && movementData.Waypoint.CoverPosition != null)
                {
                    var pos = movementData.Waypoint.transform.position;
                    // Flattening the waypoint to the target's height makes only horizontal
                    // distance count: 1.5 units away counts as mounted, 2 or more does not.
                    pos.y = _hitTarget.transform.position.y;
                    var dist = Vector3.Distance(_hitTarget.transform.position, pos);
                    mounted = dist < 2;
                    if (mounted)
                    {
                        var coverPos = movementData.Waypoint.CoverPosition;
                        pos = coverPos.position;
                        if (coverPos.collider != null)
                            pos.y = coverPos.collider.bounds.max.y;
                        _transform.forward = pos - _transform.position;
                    }
                }

                if (!mounted)
                {
                    // hit target is lifted of the ground so set a min height for rockets
                    var impact = _hitTarget.position;
                    // A target at y 0.3 is aimed at y 1; higher targets keep their own height.
                    impact.y = Mathf.Max(impact.y, 1f);
                    _transform.forward = impact - _transform.position;
                }
            }

            CalculateDeviation();

            // Gravity is off, so the rocket keeps the deviated direction at the weapon's speed.
            rigidbody.useGravity = false;
            rigidbody.velocity = _transform.forward * _weaponDefinition.Speed;

        }

        protected void CalculateDeviation()
        {
            var deviationRot = WeaponProjectile.CalculateDeviationAngle(_weaponDefinition);
            _transform.forward = deviationRot * _transform.forward;
            _transform.forward.Normalize();
        }


        protected override void OnCollisionEnter(Collision collision)
        {
            // A rocket whose collider is off, or a null collision, deals no damage.
            if (!_collider.enabled || collision == null)
                return;

            PSAssert.Validate(_weaponDefinition.AOERange > 0, "rocket range must be greater than 0");

            if (_weaponDefinition.AOERange > 0)
            {
                // The first contact point is the blast centre, and the hit collider is passed so
                // it is damaged at that exact point.
                Damage(collision.contacts[0].point, collision.collider);

                CreateHitEffect();
            }

            Disable();
        }

        void Damage(Vector3 impact, Collider directlyHitCollider = null)
        {
            // Each collider in the mask within AOERange is handled on its own, so a unit with
            // several colliders in range is damaged once per collider.
            var colliders = Physics.OverlapSphere(impact, _weaponDefinition.AOERange, (int)_layerMask);
            foreach (var collider in colliders)
            {
                var unit = collider.transform.GetComponent<Unit>();
                if (unit == null)
                    continue;

                var healthData = collider.transform.GetComponent<HealthData>();
                if (healthData == null)
                {
                    PSAssert.Validate(false, "trying to damage a unit without health data");
                    continue;
                }

                DamageInfo info;
                Vector3 pos;
                // Cobra models are damaged at the unit's own position through the other Damage
                // overload instead of SplashDamageDealer.
                if (unit.ModelDefinition.id.Contains("cobra"))
                {
                    // Make cobras blow up when a stomach shot rocket nearby
                    pos = unit.transform.position;
                    info = Damage(pos, healthData, 0);
                }
                else
                {
                    // Other colliders take damage at the point on their bounds nearest the blast;
                    // this point is also where the hit text appears.
                    if (collider == directlyHitCollider)
                        pos = impact;
                    else
                        pos = collider.ClosestPointOnBounds(impact);
                    
                    var shotInfo = new ShotInfo() { AttackerID = _attackerID, BurstID = _burstID, HitLocation = impact };
                    info = SplashDamageDealer.PerformSplashDamage(impact, pos, _weaponDefinition, healthData, shotInfo);
                }

                // Hit numbers show only for player weapons and are rounded up, so 12.2 shows as
                // 13.
                if (info.TotalDmg > 0 && _weaponDefinition.IsPlayerWeapon)
                {
                    EffectFactory.SpawnHitText(System.Convert.ToString(Mathf.CeilToInt(info.TotalDmg)), pos,
                                                          (int)info.MajorDmgType, false);
                }
            }
        }

        void CreateHitEffect()
        {
            // The visual effect spawns only when Global.DebugHitVFX is set; the sound plays either
            // way, at the main camera.
            if (Global.DebugHitVFX)
            {
                EffectFactory.SpawnEffect(_weaponDefinition.VFXAttack, _transform.position, default(Quaternion), clipAtNearPlane:true);
            }

            Audio.PlaySFX(_weaponDefinition.IsPlayerWeapon ? "sfx_plr_gl_hit_2" : "sfx_enm_rl_hit_1",
                          volume:1.0f, transform:Camera.main.transform);
        }

        protected override void BulletIsOutOfRange()
        {
            // Explodes at the current position with no directly hit collider before the base
            // out-of-range handling.
            Damage(_transform.position, null);
            CreateHitEffect();

            base.BulletIsOutOfRange();
        }
    }
}
