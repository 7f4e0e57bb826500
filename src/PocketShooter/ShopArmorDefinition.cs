using System;
using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// One row of the shop armors table: a player armor with fixed stats (one column each, named
    /// as in GearModifier) plus its shop and gear columns. Its Health is the health of the player
    /// who wears it.
    /// </summary>
    [Serializable]
    public class ShopArmorDefinition : ArmorDefinition, IGearDefinition, IHealthDefinition
    {
        protected string model;
        /// <summary>
        /// reduction_base applies to every damage; reduction_bionic, _reptile and _droid are
        /// added to it for damage of that type.
        /// </summary>
        protected float reduction_base;
        protected float reduction_bionic;
        protected float reduction_reptile;
        protected float reduction_droid;
        /// <summary>
        /// A shield_value of 0 means no shield, a shield_recharge of 0 a shield that does not
        /// recharge.
        /// </summary>
        protected float shield_value;
        protected float shield_recharge;
        protected float shield_reboot_time;
        [MustBePositiveFloat]
        protected float health;

        [MustCrossCheckWith(IdType.XP, false)]
        protected string xp;
        [MustBeNonnegativeInt]
        protected int xp_level_cap;
        [MustBeNonnegativeInt]
        protected int slots;
        [MustBeNonnegativeInt]
        protected int tier;
        /// <summary>
        /// Columns cost_id and cost_amount.
        /// </summary>
        protected ParamsCost cost;
        protected ParamsLevelRequirement level_requirement;

        public ShopArmorDefinition()
        {
        }

        public EquipmentType EquipmentType
        {
            get { return EquipmentType.Armor; }
        }

        public GearCategory Category { get { return GearCategory.armor; } }

        /// <summary>
        /// The XP curve named by the xp column, looked up on every read.
        /// </summary>
        public XPDefinition XPDefinition { get { return Definitions.XPs.GetByID(xp); } }

        public int LevelCap { get { return xp_level_cap; } }

        public int Slots { get { return slots; } }

        public int Tier { get { return tier; } }

        public float Health { get { return health; } }

        public ParamsCost ParamsCost { get { return cost; } }

        public ParamsLevelRequirement ParamsLevelRequirement { get { return level_requirement; } }

        public override string Model()
        {
            return model;
        }

        public override float Reduction()
        {
            return reduction_base;
        }

        /// <summary>
        /// Damage of no type (DamageType.none) gets the base reduction only.
        /// </summary>
        public override float Reduction(DamageType damageType)
        {
            switch (damageType)
            {
                case DamageType.bionic:
                    return reduction_base + reduction_bionic;
                case DamageType.reptile:
                    return reduction_base + reduction_reptile;
                case DamageType.droid:
                    return reduction_base + reduction_droid;
                default:
                    return reduction_base;
            }
        }

        public override bool ShieldExists()
        {
            return shield_value > 0f;
        }

        public override bool ShieldRechargable()
        {
            return shield_recharge > 0f;
        }

        public override float ShieldMax()
        {
            return shield_value;
        }

        public override float ShieldRechargeRate()
        {
            return shield_recharge;
        }

        public override float ShieldRebootTime()
        {
            return shield_reboot_time;
        }

        public void AddModifiersFromPerk(Dictionary<GearModifier, float> modDictionary)
        {
            AddModifiers(modDictionary);
        }
    }
}
