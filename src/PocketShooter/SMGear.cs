using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// View of one gear item. Every value is read from the item and its definition on each access,
    /// so the model follows changes to the item (perks installed, XP gained). Weapons and armor use
    /// the SMWeapon and SMArmor subclasses; other gear, such as boosts, uses SMGear itself.
    /// </summary>
    public class SMGear : IGearInfo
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

        public int XP
        {
            get { return _gearItem.XP; }
        }

        public int Level
        {
            get { return _gearItem.Level; }
        }

        /// <summary>
        /// The XP totals at which the current and the next level start, from the gear's XP curve.
        /// At the last level of the curve both are the same.
        /// </summary>
        public int CurrentLevelXp
        {
            get { return Stats.XPDefinition.GetXpForLevel(Level); }
        }

        public int NextLevelXp
        {
            get { return Stats.XPDefinition.GetXpForLevel(Level + 1); }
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
        /// Every slot of the definition's Slots column can be used; no column locks any of them, so
        /// MaxSlots and UnlockedSlots are equal.
        /// </summary>
        public int MaxSlots
        {
            get { return Stats.Slots; }
        }

        public int UnlockedSlots
        {
            get { return MaxSlots; }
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
            get { return UnlockedSlots - OccupiedSlots; }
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
