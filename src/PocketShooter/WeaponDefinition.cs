using System;
using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// One weapon row. Every stat reads a column of the same name (see GearModifier). The stats that
    /// EnemyWeaponDefinition evaluates by level are virtual; the rest read their column directly.
    /// </summary>
    [Serializable]
    public class WeaponDefinition : ItemDefinition, ICloneable, IWeaponDefinition
    {
        [MustBeNonnegativeInt]
        protected int level = 0;

        protected float dmg_bullet;
        protected float dmg_general;
        /// <summary>
        /// Multipliers of the damage dealt to each armor type; 1 when the column is left out.
        /// </summary>
        protected float dmg_bionic = 1f;
        protected float dmg_reptile = 1f;
        protected float dmg_droid = 1f;
        protected DamageType damage_type;

        /// <summary>
        /// Percentages of the damage dealt before drop_off_start and from drop_off_end on. Both
        /// are 100 when left out, so a weapon without drop-off columns deals full damage at any
        /// distance.
        /// </summary>
        protected float near_dmg_pct = 100f;
        protected float far_drop_dmg_pct = 100f;
        protected float drop_off_start;
        protected float drop_off_end;

        protected int bullets_per_shot;
        protected int shots_per_burst;
        /// <summary>
        /// -1 means an unlimited clip.
        /// </summary>
        protected int bursts_per_clip;
        protected int initial_bullets;

        protected float critical_chance;
        protected float critical_damage_min;
        protected float critical_damage_max;

        protected float shot_interval;
        protected float reload;
        protected float range;
        protected float aoe_range;
        protected float speed;

        protected bool use_heating_mechanic;
        protected float bullet_heat;
        protected float bullet_heat_min;
        protected float max_heat;
        protected float cool_rate;
        protected float cool_rate_min;
        protected bool use_progressive_cool_rate;
        protected float unheat_seconds;

        protected float spray_max_vert;
        protected float spray_min_hor;
        protected float spray_max_hor;

        protected bool is_player_weapon;
        protected bool penetrate;
        protected string aim;
        protected int bullet_collision_detection_type;

        protected string sound_fx;
        protected float sound_volume = 1f;
        protected string vfx_hit_building;
        protected string vfx_attack;
        protected string vfx_attack_critical;
        protected string weapon_prefab;
        protected string bullet_prefab;
        protected string flash_prefab;

        public WeaponDefinition()
        {
        }

        public int Level { get { return level; } }

        public virtual float Damage { get { return dmg_bullet; } }
        public virtual float DamageGeneral { get { return dmg_general; } }
        public DamageType DamageType { get { return damage_type; } }

        /// <summary>
        /// A new dictionary on every read, so it always follows the current multipliers. There is
        /// no entry for ArmorType.none.
        /// </summary>
        public Dictionary<ArmorType, float> DamageToArmorType
        {
            get
            {
                var damageToArmorType = new Dictionary<ArmorType, float>();
                damageToArmorType.Add(ArmorType.bionic, dmg_bionic);
                damageToArmorType.Add(ArmorType.reptile, dmg_reptile);
                damageToArmorType.Add(ArmorType.droid, dmg_droid);
                return damageToArmorType;
            }
        }

        public float NearDamagePercent { get { return near_dmg_pct; } }
        public virtual float FarDropPercentage { get { return far_drop_dmg_pct; } }
        public float DropOffStart { get { return drop_off_start; } }
        public float DropOffEnd { get { return drop_off_end; } }

        public int BulletsPerShot { get { return bullets_per_shot; } }
        public virtual int ShotsPerBurst { get { return shots_per_burst; } }

        /// <summary>
        /// A bursts_per_clip of -1 gives int.MaxValue, the unlimited clip, as in
        /// EnemyWeaponDefinition.
        /// </summary>
        public virtual int BurstsPerClip
        {
            get { return bursts_per_clip == -1 ? int.MaxValue : bursts_per_clip; }
        }

        /// <summary>
        /// Every shot of every burst uses BulletsPerShot bullets, so a clip holds
        /// BulletsPerShot * ShotsPerBurst * BurstsPerClip. An unlimited clip gives int.MaxValue.
        /// </summary>
        public int BulletsPerClip
        {
            get { return HasUnlimitedBullets ? int.MaxValue : BulletsPerShot * ShotsPerBurst * BurstsPerClip; }
        }

        public int InitialBullets { get { return initial_bullets; } }

        public bool HasUnlimitedBullets { get { return BurstsPerClip == int.MaxValue; } }

        public virtual float CriticalChance { get { return critical_chance; } }
        public virtual float CriticalDamageMin { get { return critical_damage_min; } }
        public virtual float CriticalDamageMax { get { return critical_damage_max; } }

        public virtual float ShotIntervalSeconds { get { return shot_interval; } }
        public virtual float ReloadTimeSeconds { get { return reload; } }
        public float Range { get { return range; } }
        public float AOERange { get { return aoe_range; } }
        public virtual float Speed { get { return speed; } }

        public bool UseHeatingMechanic { get { return use_heating_mechanic; } }
        public float BulletHeat { get { return bullet_heat; } }
        public float BulletHeatMin { get { return bullet_heat_min; } }
        public float HeatMax { get { return max_heat; } }
        public float CoolRate { get { return cool_rate; } }
        public float CoolRateMin { get { return cool_rate_min; } }
        public bool UseProgressiveCoolRate { get { return use_progressive_cool_rate; } }
        public float UnheatSeconds { get { return unheat_seconds; } }

        public float SprayMaxVert { get { return spray_max_vert; } }
        public float SprayMinHor { get { return spray_min_hor; } }
        public float SprayMaxHor { get { return spray_max_hor; } }

        public bool IsPlayerWeapon { get { return is_player_weapon; } }
        public bool Penetrate { get { return penetrate; } }
        public string Aim { get { return aim; } }
        public int BulletCollisionDetectionType { get { return bullet_collision_detection_type; } }

        public string SoundFX { get { return sound_fx; } }
        public float SoundVolume { get { return sound_volume; } }
        public string VFXHitBuilding { get { return vfx_hit_building; } }
        public string VFXAttack { get { return vfx_attack; } }
        public string VFXAttackCritical { get { return vfx_attack_critical; } }
        public string WeaponPrefab { get { return weapon_prefab; } }
        public string BulletPrefab { get { return bullet_prefab; } }
        public string FlashPrefab { get { return flash_prefab; } }

        /// <summary>
        /// The damage of one shot: Damage * BulletsPerShot.
        /// </summary>
        public int AttackValue()
        {
            return (int)(Damage * BulletsPerShot);
        }

        /// <summary>
        /// Damage per second over a whole clip: the clip's damage divided by the time to fire it
        /// (one ShotIntervalSeconds per shot) plus one reload. An unlimited clip never reloads, so
        /// it deals one shot per interval. Critical hits, drop-off and armor are left out; 0 when
        /// no time passes.
        /// </summary>
        public int DPS()
        {
            float shotDamage = Damage * BulletsPerShot;
            if (HasUnlimitedBullets)
            {
                return ShotIntervalSeconds > 0f ? (int)(shotDamage / ShotIntervalSeconds) : 0;
            }

            float shotsPerClip = (float)ShotsPerBurst * BurstsPerClip;
            float seconds = shotsPerClip * ShotIntervalSeconds + ReloadTimeSeconds;
            return seconds > 0f ? (int)(shotDamage * shotsPerClip / seconds) : 0;
        }

        /// <summary>
        /// The damage of one bullet.
        /// </summary>
        public int N_BaseDamage()
        {
            return (int)Damage;
        }

        /// <summary>
        /// The critical chance, in percent.
        /// </summary>
        public int N_Critical()
        {
            return (int)CriticalChance;
        }

        /// <summary>
        /// The heat at which the weapon overheats; 0 for a weapon without the heating mechanic.
        /// </summary>
        public int N_Overheat()
        {
            return UseHeatingMechanic ? (int)HeatMax : 0;
        }
    }
}
