using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// View of one gear item. Every value is read from the item and its definition on each access,
    /// so the model follows changes to the item (perks installed, XP gained). Weapons and armor use
    /// the SMWeapon and SMArmor subclasses; other gear, such as boosts, uses SMGear itself.
    /// </summary>
    public class SMGear
    {
        public readonly GearItem _gearItem;

        public SMGear(GearItem gearItem)
        {
            PSAssert.IsNotNull(gearItem, "invalid gear item");
            _gearItem = gearItem;
        }

        public string ID
        {
            get { return _gearItem.Id; }
        }

        public int Level
        {
            get { return _gearItem.Level; }
        }

        public IGearDefinition Stats
        {
            get { return _gearItem.GearDefinition; }
        }

        public EquipmentType EquipmentType
        {
            get { return Stats.EquipmentType; }
        }

        public GearCategory Category
        {
            get { return Stats.Category; }
        }

        public List<SMPerk> InstalledPerks
        {
            get { return _gearItem.GetInstalledPerks().Select(perk => new SMPerk(perk)).ToList(); }
        }

        /// <summary>
        /// One slot per installed perk, whatever the perk's install points.
        /// </summary>
        public int OccupiedSlots
        {
            get { return _gearItem.GetInstalledPerks().Count(); }
        }

        public int AvailableSlots
        {
            get { return Stats.Slots - OccupiedSlots; }
        }

        public int InstalledPoints
        {
            get { return InstalledPerks.Sum(perk => perk.InstallPoints); }
        }

        /// <summary>
        /// The gear's level is its install-point capacity, so a level 5 gear with perks worth 3
        /// points has 2 points left.
        /// </summary>
        public int AvailableInstallPoints
        {
            get { return Level - InstalledPoints; }
        }

        /// <summary>
        /// True when this very perk item (same UUID) is installed, not just a copy of the same perk.
        /// </summary>
        public bool IsAlreadyAdded(SMPerk perk)
        {
            return _gearItem.GetInstalledPerks().Any(installed => installed.UUID == perk._perkItem.UUID);
        }
    }
}
