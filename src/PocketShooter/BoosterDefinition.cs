/*
 * Config row for a booster: gear that always reports EquipmentType.Boost, with a slot count, a
 * tier and a level cap. For the levelling and perk parts of its interfaces, XPDefinition logs and
 * returns null and AddModifiersFromPerk throws NotImplementedException.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
    [Serializable]
    public class BoosterDefinition : ItemDefinition, ICloneable, IEquipable, IGearDefinition, ILevelable, IPurchasable
    {
        [MustBeNonnegativeInt]
        protected int xp_level_cap;
        [MustBePositiveInt]
        public int slots;
        [MustBePositiveInt]
        protected int tier;

        public BoosterDefinition()
        {
        }

        public EquipmentType EquipmentType
        {
            get { return EquipmentType.Boost; }
        }

        public ParamsCost ParamsCost { get; private set; }
        public ParamsLevelRequirement ParamsLevelRequirement { get; private set; }
        public GearCategory Category { get; private set; }

        //these should never be called.
        public XPDefinition XPDefinition { get { UnityEngine.Debug.LogError("Boosters don't level up. This is here because yes."); return null; } }
        /// <summary>
        /// Read from the xp_level_cap column even though XPDefinition gives nothing.
        /// </summary>
        public int LevelCap { get { return xp_level_cap; } }

        /// <summary>
        /// slots is public while xp_level_cap and tier are protected; the parser fills all three,
        /// since none is private.
        /// </summary>
        public int Slots { get { return slots; } }
        public void AddModifiersFromPerk(Dictionary<GearModifier, float> modDictionary) { throw new NotImplementedException("Boosters don't support perks."); }
        public int Tier { get { return tier; } }
    }
}
