/*
 * Holds the definition records for enemies, their armor, health and weapons, plus equations,
 * feature flags, fusion tutorials, health packs, in-app purchase bundles and medals. The enemy
 * armor, health and weapon records keep a level and a level_min/level_max range, and each stat
 * getter evaluates a ParamsValueWithEquation with getValue at that level and range. SetLevel must
 * therefore run before stats are read, and each later call changes every value those getters
 * return. IAPBundleParser hooks into DefinitionParser so that the reference_prices dictionary is
 * built from all ref_price_ columns of a row.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
    [Serializable]
    public class EnemyArmorDefinition : ArmorDefinition
    {
        /// <summary>
        /// Together with level_max, this bounds the range passed to every equation below alongside
        /// the current level.
        /// </summary>
        protected int level_min;
        protected int level_max;
        /// <summary>
        /// These are equation objects, not numbers; each getter evaluates one at the current level,
        /// and the Param properties hand out the objects themselves.
        /// </summary>
        protected ParamsValueWithEquation reduction_base;
        protected ParamsValueWithEquation shield_value;
        protected ParamsValueWithEquation shield_recharge;
        protected ParamsValueWithEquation shield_reboot_time;

        public ParamsValueWithEquation ReductionBaseParam { get { return reduction_base; } }
        public ParamsValueWithEquation ShieldValueParam { get { return shield_value; } }
        public ParamsValueWithEquation ShieldRechargeParam { get { return shield_recharge; } }
        public ParamsValueWithEquation ShieldRebootTimeParam { get { return shield_reboot_time; } }

        public int LevelMin { get { return level_min; } }
        public int LevelMax { get { return level_max; } }

        /// <summary>
        /// Writes the inherited level field that every stat getter in this class reads, so reading
        /// stats before this call uses whatever level was already there.
        /// </summary>
        public void SetLevel(int lvl)
        {
            level = lvl;
        }

        public override string Model()
        {
            PSDebug.Log("Return null, double check this.");
            return null;
        }

        public override float Reduction()
        {
            return reduction_base.getValue(level, level_min, level_max);
        }

        /// <summary>
        /// The damage type is not consulted, so every type gets the same base reduction as the
        /// parameterless overload.
        /// </summary>
        public override float Reduction(DamageType damageType)
        {
            return reduction_base.getValue(level, level_min, level_max);
        }

        public override bool ShieldExists()
        {
            // A shield counts as present only when its capacity at this level is strictly
            // positive; zero or a negative value means no shield.
            return shield_value.getValue(level, level_min, level_max) > 0.0f;
        }

        public override bool ShieldRechargable()
        {
            // Same test as ShieldExists but on the recharge rate, so a shield can exist yet not
            // recharge when this evaluates to 0.
            return shield_recharge.getValue(level, level_min, level_max) > 0.0f;
        }

        public override float ShieldMax()
        {
            return shield_value.getValue(level, level_min, level_max);
        }

        public override float ShieldRechargeRate()
        {
            return shield_recharge.getValue(level, level_min, level_max);
        }

        public override float ShieldRebootTime()
        {
            return shield_reboot_time.getValue(level, level_min, level_max);
        }
    }

    [Serializable]
    public class EnemyDefinition : Definition, IAimDefinition, IMovableDefinition
    {
        /// <summary>
        /// Fields are public and plain so the parser can fill them per column; the attributes
        /// declare the per-field checks and cross-references, with the boolean argument differing
        /// between fields.
        /// </summary>
        [MustExistAiProfile(false)]
        public string ai;
        public string aim_quality;
        [MustCrossCheckWith(IdType.EnemyArmor, false)]
        public string armor;
        public int coin_per_kill;
        [MustCrossCheckWith(IdType.DropBundle, false)]
        public string drop_bundle;
        public string health;
        public bool is_boss;
        [MustCrossCheckWith(IdType.EnemyModel, true)]
        public string model;
        public int point_per_kill;
        [MustBeNonnegativeInt]
        public int range_movement;
        [MustBeNonnegativeInt]
        public int range_sight;
        [MustBePositiveInt]
        public int range_spawn;
        [MustBePositiveFloat]
        public float rotation_speed;
        [MustBePositiveFloat]
        public float speed;
        [MustCrossCheckWith(IdType.EnemyWeapon, false)]
        public string weapon;
        [MustCrossCheckWith(IdType.EnemyWeapon, false)]
        public string weapon_melee;
        [MustBeFloatNotSmallerThan(0)]
        public float time_offset_min;
        [MustBeFloatNotSmallerThan(0)]
        public float time_offset_max;
        [MustBeNonnegativeInt]
        public int level_min;
        [MustBeNonnegativeInt]
        public int level_max;
        [MustBePositiveInt]
        public int rank;
        public bool can_fly; 
        [MustExistVfxPrefab(true)]
        public string spawn_vfx; 
        [MustBeFloatNotSmallerThan(0)]
        public float spawn_vfx_y_offset; 
        [MustBeFloatNotSmallerThan(0)]
        public float vfx_to_spawn_delay;
        [MustCrossCheckWith(IdType.EnemyWeapon, false)]
        public string activated_ondeath;
        [MustBeNonnegativeInt]
        public int base_xp;

        /// <summary>
        /// Carries no validation attribute, unlike most fields around it.
        /// </summary>
        public int difficulty_metric;

        /// <summary>
        /// The three explicit interface members return the same fields as the public accessors, so
        /// both routes give identical values.
        /// </summary>
        float IMovableDefinition.Speed()
        {
            return speed;
        }

        float IMovableDefinition.RotationSpeed()
        {
            return rotation_speed;
        }

        bool IMovableDefinition.CanFly()
        {
            return can_fly;
        }

        public string AimQuality()
        {
            return aim_quality;
        }

        public float RangeMovement()
        {
            // The int range converts implicitly to float, for example 12 becomes 12.0f.
            return range_movement;
        }

        public float Speed()
        {
            return speed;
        }

        public bool IsFriendly()
        {
            // A negative coin reward is the friendly marker: coin_per_kill of -1 gives true, while
            // 0 or any positive reward gives false.
            return coin_per_kill < 0;
        }

        public override string ToString()
        {
            return string.Format("[EnemyDefinition id: {0}] rank: {1}", id, rank);
        }
    }

    [Serializable]
    public class EnemyHealthDefinition : Definition, IHealthDefinition
    {
        protected int level;
        protected int level_min;
        protected int level_max;
        protected ParamsValueWithEquation health;

        public ParamsValueWithEquation HealthParam { get { return health; } }

        public int Level { get { return level; } }
        public int LevelMin { get { return level_min; } }
        public int LevelMax { get { return level_max; } }

        /// <summary>
        /// Unlike the armor and weapon records, this class declares its own level field, and Level
        /// reads it back for the Health getter.
        /// </summary>
        public void SetLevel(int lvl)
        {
            level = lvl;
        }

        public float Health
        {
            get
            {
                // Recomputed from the equation on each read, so the result follows the latest
                // SetLevel call.
                return health.getValue(Level, level_min, level_max);
            }
        }
    }

    [Serializable]
    public class EnemyWeaponDefinition : WeaponDefinition
    {
        protected int level_min;
        protected int level_max;
        protected ParamsValueWithEquation dmg_bullet;
        protected ParamsValueWithEquation far_drop_dmg_pct;
        protected ParamsValueWithEquation bursts_per_clip;
        protected ParamsValueWithEquation shots_per_burst;
        protected ParamsValueWithEquation critical_chance;
        protected ParamsValueWithEquation critical_damage_max;
        protected ParamsValueWithEquation critical_damage_min;
        protected ParamsValueWithEquation reload;
        protected ParamsValueWithEquation shot_interval;
        protected ParamsValueWithEquation speed;

        public int LevelMin { get { return level_min; } }
        public int LevelMax { get { return level_max; } }

        /// <summary>
        /// Writes the inherited level field; the getters below read it back through the Level
        /// property.
        /// </summary>
        public void SetLevel(int lvl)
        {
            level = lvl;
        }

        public override float Damage
        {
            get
            {
                return dmg_bullet.getValue(Level, level_min, level_max);
            }
        }

        public override float DamageGeneral
        {
            get
            {
                // Enemy weapons report no general damage, only the per-bullet Damage above.
                return 0;
            }
        }

        public override float FarDropPercentage
        {
            get
            {
                return far_drop_dmg_pct.getValue(Level, level_min, level_max);
            }
        }

        /// <summary>
        /// How many shot per burst
        /// </summary>
        /// <value>The shots per burst.</value>
        public override int ShotsPerBurst
        {
            get
            {
                // The float from the equation is truncated toward zero, so 2.9 becomes 2 shots.
                return (int)shots_per_burst.getValue(Level, level_min, level_max);
            }
        }

        /// <summary>
        /// How many burst per clip
        /// </summary>
        public override int BurstsPerClip
        {
            get
            {
                int burstsPerClip = (int)bursts_per_clip.getValue(Level, level_min, level_max);
                // -1 is the sentinel for an unlimited clip, mapped to int.MaxValue; the cast
                // truncates first, so only values that truncate to exactly -1, such as -1.5, take
                // this branch, while -2 stays -2.
                if (burstsPerClip == -1)
                {
                    burstsPerClip = int.MaxValue;
                }
                return burstsPerClip;
            }
        }

        public override float CriticalDamageMin
        {
            get
            {
                return critical_damage_min.getValue(Level, level_min, level_max);
            }
        }

        public override float CriticalDamageMax
        {
            get
            {
                return critical_damage_max.getValue(Level, level_min, level_max);
            }
        }

        public override float CriticalChance
        {
            get
            {
                return critical_chance.getValue(Level, level_min, level_max);
            }
        }

        public override float ReloadTimeSeconds
        {
            get
            {
                return reload.getValue(Level, level_min, level_max);
            }
        }

        public override float ShotIntervalSeconds
        {
            get
            {
                return shot_interval.getValue(Level, level_min, level_max);
            }
        }

        public override float Speed
        {
            get
            {
                return speed.getValue(Level, level_min, level_max);
            }
        }

        /// <summary>
        /// The raw equation objects, exposed alongside the evaluated getters above.
        /// </summary>
        public ParamsValueWithEquation DmgBulletParam { get { return dmg_bullet; } }
        public ParamsValueWithEquation FarDropDmgPctParam { get { return far_drop_dmg_pct; } }
        public ParamsValueWithEquation BurstsPerClipParam { get { return bursts_per_clip; } }
        public ParamsValueWithEquation ShotsPerBurstParam { get { return shots_per_burst; } }
        public ParamsValueWithEquation CriticalChanceParam { get { return critical_chance; } }
        public ParamsValueWithEquation CriticalDamageMaxParam { get { return critical_damage_max; } }
        public ParamsValueWithEquation CriticalDamageMinParam { get { return critical_damage_min; } }
        public ParamsValueWithEquation ReloadParam { get { return reload; } }
        public ParamsValueWithEquation ShotIntervalParam { get { return shot_interval; } }
        public ParamsValueWithEquation SpeedParam { get { return speed; } }
    }

    [Serializable]
    public class EquationDefinition : Definition
    {
        /// <summary>
        /// The initial values stand when the config row leaves these out: no rounding, half-up
        /// direction, constant equation.
        /// </summary>
        [ConfigProperty]
        protected string rounding_rule = "none";
        [ConfigProperty]
        protected string rounding_direction = "halfUp";
        [ConfigProperty]
        protected string equation_type = "constant";

        /// <summary>
        /// Six coefficients plus the start_x/end_x range and rounding_c describe the curve; this
        /// class only stores them and does no evaluation itself.
        /// </summary>
        [ConfigProperty]
        protected float const_a;
        [ConfigProperty]
        protected float const_b;
        [ConfigProperty]
        protected float const_c;
        [ConfigProperty]
        protected float const_d;
        [ConfigProperty]
        protected float const_e;
        [ConfigProperty]
        protected float const_f;
        [ConfigProperty]
        protected float start_x;
        [ConfigProperty]
        protected float end_x;
        [ConfigProperty]
        protected float rounding_c;

        public float ConstA { get { return const_a; } }
        public float ConstB { get { return const_b; } }
        public float ConstC { get { return const_c; } }
        public float ConstD { get { return const_d; } }
        public float ConstE { get { return const_e; } }
        public float ConstF { get { return const_f; } }

        public float StartX { get { return start_x; } }
        public float EndX { get { return end_x; } }
        public float RoundingC { get { return rounding_c; } }

        /// <summary>
        /// Caches for the parsed enums; they start at none, the default, which the getters treat as
        /// not yet parsed.
        /// </summary>
        private RoundingRule _roundingRule;
        private RoundingDirection _roundingDirection;
        private EquationType _equationType;

        public RoundingRule RoundingRule
        {
            get
            {
                // The cached enum is parsed lazily only while it still holds none, so a config
                // value that itself parses to none is parsed again on every read. The same holds
                // for none in the two getters below.
                if (_roundingRule == RoundingRule.none)
                {
                    // Parsed on first access rather than at load, so the string fields must be
                    // filled before this property is read.
                    _roundingRule = EnumUtil.ParseEnum<RoundingRule>(rounding_rule);
                }
                return _roundingRule;
            }
        }

        public RoundingDirection RoundingDirection
        {
            get
            {
                if (_roundingDirection == RoundingDirection.none)
                {
                    _roundingDirection = EnumUtil.ParseEnum<RoundingDirection>(rounding_direction);
                }
                return _roundingDirection;
            }
        }

        public EquationType EquationType
        {
            get
            {
                // none, the enum's default, is the "not yet parsed" marker, so an equation_type
                // that parses to none is parsed again on each access; the result is the same
                // either way.
                if (_equationType == EquationType.none)
                {
                    _equationType = EnumUtil.ParseEnum<EquationType>(equation_type);
                }
                return _equationType;
            }
        }
    }

    [Serializable]
    public class FeatureDefinition : Definition
    {
        public bool disabled;
    }

    [Serializable]
    public class FusionTutorialDefinition : Definition
    {
        [MustNotBeNullOrEmptyString]
        public string activated_after_finishing;
        [MustNotBeNullOrEmptyString]
        public string deactivated_after_finishing;
        [MustNotBeNullOrEmptyString]
        public string correct_perk;
        [MustNotBeNullOrEmptyString]
        public string story_sequence_for_wrong_perk;
        [MustNotBeNullOrEmptyString]
        public string story_sequence_for_post_fusion_warning;
    }

    [Serializable]
    public class HealthPackDefinition : Definition
    {
        public int health;
        public string cost_id;
        public int cost_amount;

        /// <summary>
        /// Each call builds a new Item from the cost id and amount, so callers do not share an
        /// instance.
        /// </summary>
        public Item Cost()
        {
            return new Item(cost_id, cost_amount);
        }
    }

    [Serializable]
    public class IAPBundle : Definition
    {
        public string itunes_id;
        public string playstore_id;
        public string image;
        /// <summary>
        /// A whole-number percentage, for example 20 for twenty percent off.
        /// </summary>
        public int discount; // percentage
        /// <summary>
        /// Keys are upper-case currency codes built by IAPBundleParser, with the prices kept as the
        /// raw strings from the data.
        /// </summary>
        public Dictionary<string, string> reference_prices;
        public string[] item;
        public int[] amount;

        /// <summary>
        /// The store's product id: itunes_id on iOS, playstore_id on any other platform.
        /// </summary>
        public string AppStoreID()
        {
            return UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? itunes_id : playstore_id;
        }

        public string GetReferencePrice(string currencyCode)
        {
            string price;
            // Unknown currencies fall back to the USD price; if USD is absent too, the dictionary
            // indexer throws KeyNotFoundException.
            if (!reference_prices.TryGetValue(currencyCode, out price))
                return reference_prices["USD"];
            return price;
        }

        public override string ToString()
        {
            return string.Format("[IAPBundle ID={0}", ID());
        }
    }

    public class IAPBundleParser : DefinitionParser<IAPBundle>
    {
        /// <summary>
        /// Only the reference_prices field is handled here; every other field goes through the base
        /// parser.
        /// </summary>
        protected override void ParseValue(System.Reflection.FieldInfo fieldInfo, object instance, string prefix, string[] parts)
        {
            if (fieldInfo.Name == "reference_prices")
            {
                Dictionary<string, string> prices = new Dictionary<string, string>();
                // Scans every column of the row instead of one column per field, because prices
                // are spread across any number of ref_price_ columns; parts is indexed by the same
                // position as Columns.
                for (int i = 0; i < this.Columns.Length; ++i)
                {
                    string column = this.Columns[i];
                    if (column.StartsWith("ref_price_"))
                    {
                        // Blank cells are skipped, so a currency left empty in the data has no
                        // entry and GetReferencePrice falls back to USD for it.
                        if (!string.IsNullOrEmpty(parts[i]))
                        {
                            // The prefix is cut off and the rest upper-cased: column ref_price_eur
                            // with 4.99 gives prices["EUR"] = "4.99"; if two columns map to the
                            // same code, the later one wins.
                            prices[column.Substring("ref_price_".Length).ToUpper()] = parts[i];
                        }
                    }
                }
                ((IAPBundle)instance).reference_prices = prices;
            }
            else
            {
                base.ParseValue(fieldInfo, instance, prefix, parts);
            }
        }
    }

    [Serializable]
    public class MedalSystemDefinition : Definition
    {
        public int value;
    }
}
