using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The current and maximum health of a unit, with the shield and damage reduction of its armor.
    /// A weapon's hit deals (Damage + DamageGeneral) times the damage percentage, times the weapon's
    /// multiplier for the armor's type, times a critical multiplier between CriticalDamageMin and
    /// CriticalDamageMax when the critical roll succeeds, less the armor's reduction for the weapon's
    /// damage type. The shield takes damage before health and recharges once ShieldRebootTime has
    /// passed without damage. The delegates start empty so they can be invoked without a null check.
    /// </summary>
    public class HealthData : MonoBehaviour
    {
        private IArmorDefinition _armor;
        private Unit _unit;
        private float _shield;
        private float _shieldRebootTimer;

        public System.Action<float> OnDamage = damage => { };
        public System.Action OnDeath = () => { };
        public System.Action OnRevive = () => { };

        public float CurrentHealth { get; set; }

        public float MaxHealth { get; set; }

        public bool IsDead { get; private set; }

        /// <summary>
        /// The last shot that hit the unit, so after its death the shot that killed it.
        /// </summary>
        public ShotInfo KillInfo { get; private set; }

        public void Init(IArmorDefinition armor, IHealthDefinition health)
        {
            _armor = armor;
            _unit = GetComponent<Unit>();
            MaxHealth = health.Health;
            Revive();
        }

        /// <summary>
        /// A hit of the weapon at full damage, with the weapon's own critical chance.
        /// </summary>
        public DamageInfo TakeDamage(IWeaponDefinition weaponDefinition, ShotInfo shotInfo)
        {
            return TakeDamage(weaponDefinition, shotInfo, weaponDefinition.CriticalChance, 100f);
        }

        /// <summary>
        /// A hit of the weapon; the critical chance and the damage percentage are percents.
        /// </summary>
        public DamageInfo TakeDamage(IWeaponDefinition weaponDefinition, ShotInfo shotInfo, float criticalChance, float damagePercentage)
        {
            float damage = (weaponDefinition.Damage + weaponDefinition.DamageGeneral) * damagePercentage / 100f;

            float armorTypeMultiplier;
            if (weaponDefinition.DamageToArmorType.TryGetValue(_armor.ArmorType, out armorTypeMultiplier))
            {
                damage *= armorTypeMultiplier;
            }

            if (Random.value * 100f < criticalChance)
            {
                damage *= Random.Range(weaponDefinition.CriticalDamageMin, weaponDefinition.CriticalDamageMax);
            }

            damage *= 1f - _armor.Reduction(weaponDefinition.DamageType);
            return ApplyDamage(damage, weaponDefinition.DamageType, shotInfo);
        }

        /// <summary>
        /// A hit of a set amount, such as an air strike's.
        /// </summary>
        public DamageInfo TakeDamage(float damage, ShotInfo shotInfo)
        {
            return ApplyDamage(damage, DamageType.none, shotInfo);
        }

        public void Die(ShotInfo shotInfo)
        {
            if (IsDead)
            {
                return;
            }

            KillInfo = shotInfo;
            CurrentHealth = 0f;
            IsDead = true;
            OnDeath();
        }

        /// <summary>
        /// Back to full health and a full shield.
        /// </summary>
        public void Revive()
        {
            CurrentHealth = MaxHealth;
            _shield = _armor.ShieldExists() ? _armor.ShieldMax() : 0f;
            _shieldRebootTimer = 0f;
            bool wasDead = IsDead;
            IsDead = false;
            if (wasDead)
            {
                OnRevive();
            }
        }

        private DamageInfo ApplyDamage(float damage, DamageType damageType, ShotInfo shotInfo)
        {
            if (IsDead || (_unit != null && _unit.Invulnerable))
            {
                return new DamageInfo();
            }

            float absorbed = Mathf.Min(_shield, damage);
            _shield -= absorbed;
            _shieldRebootTimer = _armor.ShieldRebootTime();
            CurrentHealth -= damage - absorbed;
            KillInfo = shotInfo;
            OnDamage(damage);

            if (CurrentHealth <= 0f)
            {
                Die(shotInfo);
            }

            return new DamageInfo { TotalDmg = damage, MajorDmgType = damageType };
        }

        private void Update()
        {
            if (IsDead || !_armor.ShieldRechargable())
            {
                return;
            }

            if (_shieldRebootTimer > 0f)
            {
                _shieldRebootTimer -= Time.deltaTime;
                return;
            }

            _shield = Mathf.Min(_shield + _armor.ShieldRechargeRate() * Time.deltaTime, _armor.ShieldMax());
        }
    }
}
