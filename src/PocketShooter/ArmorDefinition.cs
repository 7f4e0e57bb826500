/*
 * Base for armor config rows: parses armor_type into an ArmorType and exposes level, and leaves
 * model, damage reduction and shield numbers to subclasses.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public abstract class ArmorDefinition : ItemDefinition, ICloneable, IArmorDefinition
    {
        /// <summary>
        /// Cache for ArmorType; the value none also means not yet parsed.
        /// </summary>
        ArmorType _armorType;

        [MustBeValidEnum(typeof(ArmorType))]
        protected string armor_type = "none";
        [MustBeNonnegativeInt]
        protected int level = 0;

        protected ArmorDefinition()
        {
        }

        public ArmorType ArmorType
        {
            get
            {
                // Because none marks an empty cache, an armor_type that parses to none, which is
                // the default, is parsed again on every read.
                if (_armorType == ArmorType.none)
                {
                    _armorType = EnumUtil.ParseEnum<ArmorType>(armor_type);
                }

                return _armorType;
            }
        }

        public int Level { get { return level; } }

        public abstract string Model();
        public abstract float Reduction();
        public abstract float Reduction(DamageType damageType);
        public abstract bool ShieldExists();
        public abstract bool ShieldRechargable();
        public abstract float ShieldMax();
        public abstract float ShieldRechargeRate();
        public abstract float ShieldRebootTime();
    }
}
