using System;
using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// One row of the shop weapons table: a player weapon with the weapon columns plus its shop
    /// and gear columns. The category tells the slot: rkt weapons are secondary, all others
    /// primary (as ShopService maps categories to slots).
    /// </summary>
    [Serializable]
    public class ShopWeaponDefinition : WeaponDefinition, IGearDefinition
    {
        protected GearCategory category;
        [MustCrossCheckWith(IdType.XP, false)]
        protected string xp;
        [MustBeNonnegativeInt]
        protected int xp_level_cap;
        [MustBeNonnegativeInt]
        protected int slots;
        [MustBeNonnegativeInt]
        protected int tier;
        [MustBeNonnegativeInt]
        protected int gear_score;
        /// <summary>
        /// Columns cost_id and cost_amount.
        /// </summary>
        protected ParamsCost cost;
        protected ParamsLevelRequirement level_requirement;

        public ShopWeaponDefinition()
        {
        }

        public EquipmentType EquipmentType
        {
            get { return category == GearCategory.rkt ? EquipmentType.Secondary : EquipmentType.Primary; }
        }

        public GearCategory Category { get { return category; } }

        /// <summary>
        /// The XP curve named by the xp column, looked up on every read.
        /// </summary>
        public XPDefinition XPDefinition { get { return Definitions.XPs.GetByID(xp); } }

        public int LevelCap { get { return xp_level_cap; } }

        public int Slots { get { return slots; } }

        public int Tier { get { return tier; } }

        public int GearScore { get { return gear_score; } }

        public ParamsCost ParamsCost { get { return cost; } }

        public ParamsLevelRequirement ParamsLevelRequirement { get { return level_requirement; } }

        public void AddModifiersFromPerk(Dictionary<GearModifier, float> modDictionary)
        {
            AddModifiers(modDictionary);
        }

        /// <summary>
        /// Cheat: sets the bullet damage and the range of this definition. It changes the shared
        /// row, so every user of this weapon sees the new values.
        /// </summary>
        public void OverrideValues(float damage, float range)
        {
            dmg_bullet = damage;
            this.range = range;
        }
    }
}
