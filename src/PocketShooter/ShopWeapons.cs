using System;

namespace PocketShooter
{
    [Serializable]
    public class ShopWeapons : DefinitionsRegistry<ShopWeaponDefinition>
    {
        /// <summary>
        /// True when the id is a shop weapon for the primary slot.
        /// </summary>
        public bool HasPrimary(string id)
        {
            return HasEquipmentType(id, EquipmentType.Primary);
        }

        /// <summary>
        /// True when the id is a shop weapon for the secondary slot.
        /// </summary>
        public bool HasSecondary(string id)
        {
            return HasEquipmentType(id, EquipmentType.Secondary);
        }

        private bool HasEquipmentType(string id, EquipmentType equipmentType)
        {
            var definition = AllDictionary.Get(id);
            return definition != null && definition.EquipmentType == equipmentType;
        }
    }
}
