/*
 * Base for spawned bullets. Init copies the firing weapon's definition, crit flag, attacker and
 * burst IDs, stores the range squared, picks a target layer mask and finds the optional halo,
 * particle and trail parts. Subclasses show these parts with EnableVisuals and hide them with
 * DisableVisuals. Hiding hands the object back to SpawnHelper at once, or after the particles'
 * start lifetime when particles exist.
 */
using System.Collections;
using UnityEngine;

namespace PocketShooter
{
    public abstract class WeaponProjectile : MonoBehaviour
    {
        protected bool _isCritical;
        protected WeaponDefinition _weaponDefinition;
        protected Vector3 _origin;
        /// <summary>
        /// A value of -1 means no trail time is chosen yet. Init doesn't reset it, so a chosen
        /// value carries over to later Init calls on the same component.
        /// </summary>
        protected float _trailTime = -1f;
        protected float _rangeSqr;
        protected LayerMask _layerMask;
        protected Behaviour _halo;
        protected ParticleSystem _particleSystem;
        protected TrailRenderer _trailRenderer;
        protected string _attackerID;
        protected int _burstID;

        /// <summary>
        /// The cached wait is reused across Init calls and rebuilt only when the particles' start
        /// lifetime changes.
        /// </summary>
        private float _lastParticleWaitDuration;
        private WaitForSeconds _wait;

        protected static Quaternion CalculateDeviationAngle(WeaponDefinition weaponDefinition)
        {
            var minHorizontal = weaponDefinition.SprayMinHor;
            var maxHorizontal = weaponDefinition.SprayMaxHor;
            var maxVertical = weaponDefinition.SprayMaxVert;

            // Pitch is random within plus or minus SprayMaxVert. Yaw has a random size between the
            // min and max horizontal values and a random sign. For example, min 1 and max 3 give a
            // yaw in [1, 3] or [-3, -1], never inside plus or minus 1.
            var deviation = new Vector3(
                Random.Range(-maxVertical, maxVertical),
                Random.Range(0, 2) != 0 ? Random.Range(minHorizontal, maxHorizontal) : -Random.Range(minHorizontal, maxHorizontal),
                0
            );

            return Quaternion.Euler(deviation);
        }

        public virtual void Init(Weapon weapon, bool isCritical, string attackerID = "", int burstID = -1)
        {
            PSAssert.IsNotNull(weapon);
            _weaponDefinition = weapon.Definition as WeaponDefinition;
            _isCritical = isCritical;
            _attackerID = attackerID;
            _burstID = burstID;
            // Stored squared; for example, a range of 20 gives 400.
            _rangeSqr = _weaponDefinition.Range*_weaponDefinition.Range;

            _halo = GetComponent("Halo") as Behaviour;
            _particleSystem = GetComponentInChildren<ParticleSystem>();
            _trailRenderer = GetComponentInChildren<TrailRenderer>();

            UpdateLayerMask();

            if (_particleSystem != null)
            {
                if (_wait == null || !MathUtil.AlmostEqual(_lastParticleWaitDuration, _particleSystem.startLifetime))
                {
                    _lastParticleWaitDuration = _particleSystem.startLifetime;
                    _wait = new WaitForSeconds(_lastParticleWaitDuration);
                }
            }
        }

        private void UpdateLayerMask()
        {
            // The mask depends on who fired: player weapons use ENEMY_BUILDING, and all others use
            // PLAYER_BUILDING.
            _layerMask = _weaponDefinition.IsPlayerWeapon ? LayerMaskUtil.ENEMY_BUILDING : LayerMaskUtil.PLAYER_BUILDING;
        }

        protected void EnableVisuals(float duration)
        {
            // The chosen time also applies to every later EnableVisuals call on this component.
            _trailTime = duration;
            EnableVisuals();
        }

        protected void EnableVisuals()
        {
            if (!Global.DebugBulletsVFX)
            {
                return;
            }

            if (_halo != null)
            {
                _halo.enabled = true;
            }
            if (_trailRenderer != null)
            {
                // With -1, the renderer keeps its own time and that value is stored. Otherwise the
                // stored time is applied to the renderer.
                if (_trailTime == -1)
                {
                    _trailTime = _trailRenderer.time;
                }
                else
                {
                    _trailRenderer.time = _trailTime;
                }

                _trailRenderer.enabled = true;
            }
            if (_particleSystem != null)
            {
                _particleSystem.enableEmission = true;
            }
        }

        protected void DisableVisuals()
        {
            if (_halo != null)
            {
                _halo.enabled = false;
            }
            if (_trailRenderer != null)
            {
                _trailRenderer.enabled = false;
            }
            if (_particleSystem != null)
            {
                // Emission stops now, but the despawn waits for the particles' start lifetime so
                // that particles already emitted can play out.
                StartCoroutine(UnspawnRoutine());
                _particleSystem.enableEmission = false;
            }
            else
            {
                Unspawn();
            }
        }

        private IEnumerator UnspawnRoutine()
        {
            yield return _wait;

            Unspawn();
        }

        private void Unspawn()
        {
            SpawnHelper.Despawn(transform);
        }
    }
}
