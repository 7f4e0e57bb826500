/*
 * Full gear definition joining the equip, level and purchase contracts, with slot count, tier and
 * adding perk modifiers into a given dictionary.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
    public interface IGearDefinition : ICloneable, IDefinition, IEquipable, ILevelable, IPurchasable
    {
        int Slots { get; }

        int Tier { get; }

        void AddModifiersFromPerk(Dictionary<GearModifier, float> modDictionary);
    }
}
