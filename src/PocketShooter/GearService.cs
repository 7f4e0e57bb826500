using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// The player's gear and perks, kept in the game state's Inventory: installing perks into gear
    /// slots, equipping gear and fusing perks. Callers change it inside a GameStateService write.
    /// </summary>
    public class GearService : AbstractService, IGearService
    {
        /// <summary>
        /// Perk levels count from 0 and the perk curve's xp_0 is level 0, so a perk level is one
        /// below its curve level.
        /// </summary>
        const string PERK_XP_CURVE = "perk";
        const string FUSION_COST_EQUATION = "fusion_cost";

        readonly SMSelectionContext _selectionContext = new SMSelectionContext();
        readonly Dictionary<string, IGearDefinition> _storedGearDefinitions = new Dictionary<string, IGearDefinition>();

        public event Action<SMGear> PerksChanged = delegate {};
        public event Action FusionHappened = delegate {};
        public event Action<SMGear> GearLevelUp = delegate {};

        public SMSelectionContext SelectionContext
        {
            get { return _selectionContext; }
        }

        public SMGear GetGear(string gearID)
        {
            return ToModel((GearItem)Persistency.Inventory.GetFirstNonStackableByID(gearID));
        }

        public SMWeapon GetWeapon(GearItem gearItem)
        {
            return new SMWeapon(gearItem);
        }

        /// <summary>
        /// Null when nothing of that type is equipped, e.g. a boost for a new player.
        /// </summary>
        public SMGear GetEquippedGear(EquipmentType type)
        {
            return ToModel(Persistency.Inventory.GetEquippedGear(type));
        }

        public SMWeapon GetEquippedWeapon(EquipmentType type)
        {
            return (SMWeapon)GetEquippedGear(type);
        }

        public SMWeapon GetEquippedPrimaryWeapon()
        {
            return GetEquippedWeapon(EquipmentType.Primary);
        }

        public SMWeapon GetEquippedSecondaryWeapon()
        {
            return GetEquippedWeapon(EquipmentType.Secondary);
        }

        public SMArmor GetEquippedArmor()
        {
            return (SMArmor)GetEquippedGear(EquipmentType.Armor);
        }

        public bool OwnsEquipment(EquipmentType equipmentType)
        {
            return Persistency.Inventory.NonStackableItems.OfType<GearItem>()
                .Any(gear => gear.GearDefinition.EquipmentType == equipmentType);
        }

        public bool OwnsSecondaryWeapon()
        {
            return OwnsEquipment(EquipmentType.Secondary);
        }

        public bool OwnsArmor()
        {
            return OwnsEquipment(EquipmentType.Armor);
        }

        public bool IsGearEquipped(string gearId)
        {
            Inventory inventory = Persistency.Inventory;
            return inventory.EquippedGear.Values.Any(uuid => inventory.GetNonStackableByUUID(uuid).Id == gearId);
        }

        public List<SMWeapon> GetPrimaries()
        {
            return Persistency.Inventory.Primaries.Cast<GearItem>().Select(item => new SMWeapon(item)).ToList();
        }

        public List<SMWeapon> GetSecondaries()
        {
            return Persistency.Inventory.Secondaries.Cast<GearItem>().Select(item => new SMWeapon(item)).ToList();
        }

        public List<SMArmor> GetArmors()
        {
            return Persistency.Inventory.Armors.Cast<GearItem>().Select(item => new SMArmor(item)).ToList();
        }

        public List<SMGear> GetBoosts()
        {
            return Persistency.Inventory.Boosts.Cast<GearItem>().Select(item => new SMGear(item)).ToList();
        }

        /// <summary>
        /// The gear's own item goes into the inventory, so the model passed in is the owned gear.
        /// </summary>
        public void AddGear(SMGear gear)
        {
            Persistency.Inventory.Add(gear._gearItem);
        }

        /// <summary>
        /// By ID, so a shop's copy of an owned gear counts as owned.
        /// </summary>
        public bool OwnsGear(SMGear gear)
        {
            return Persistency.Inventory.GetFirstNonStackableByID(gear.ID) != null;
        }

        public void EquipGear(SMGear gear)
        {
            Persistency.Inventory.EquipGear(gear._gearItem);
        }

        /// <summary>
        /// The owned gear of the category with the highest tier; null when none is owned.
        /// </summary>
        public SMGear GetBestOwnedGear(GearCategory category)
        {
            return ToModel(Persistency.Inventory.Gears.Cast<GearItem>()
                .Where(gear => gear.GearDefinition.Category == category)
                .OrderByDescending(gear => gear.GearDefinition.Tier)
                .FirstOrDefault());
        }

        /// <summary>
        /// Coins by the fusion_cost equation of the XP the fusion adds.
        /// </summary>
        public Currency GetFusionCost(SMPerk basePerk, List<SMPerk> consumedPerks)
        {
            int additionalXp = GetFusionInfo(basePerk, consumedPerks).AdditionalXP;
            EquationDefinition equation = Definitions.Equations.GetByID(FUSION_COST_EQUATION);
            return Currency.Coins((int)EquationSolver.Solve(equation, additionalXp));
        }

        /// <summary>
        /// Each consumed perk adds the XP its own next level needs, so two copies at one level fuse
        /// into the next level. The level never drops, also when a perk pack's level is above its
        /// XP.
        /// </summary>
        public FusionInfo GetFusionInfo(SMPerk basePerk, List<SMPerk> consumedPerks = null)
        {
            int additionalXp = consumedPerks == null
                ? 0
                : consumedPerks.Sum(perk => XpForPerkLevel(perk.Level + 1));
            return new FusionInfo
            {
                NewLevel = Math.Max(basePerk.Level, PerkCurve.GetLevelForXp(basePerk.XP + additionalXp) - 1),
                AdditionalXP = additionalXp,
                BaseXP = XpForPerkLevel(basePerk.Level),
                NextLevelXP = XpForPerkLevel(basePerk.Level + 1),
                CurrentXp = basePerk.XP
            };
        }

        /// <summary>
        /// Raises the base perk's XP and level in place; the consumed perks leave the inventory.
        /// </summary>
        public void Fuse(SMPerk basePerk, List<SMPerk> consumedPerks)
        {
            FusionInfo info = GetFusionInfo(basePerk, consumedPerks);
            basePerk._perkItem.XP += info.AdditionalXP;
            basePerk._perkItem.LevelUpTo(info.NewLevel);
            foreach (SMPerk consumedPerk in consumedPerks)
            {
                Persistency.Inventory.Remove(consumedPerk._perkItem);
            }
            FusionHappened();
        }

        /// <summary>
        /// False when the base perk is installed in the gear and its fused level would need more
        /// install points than the gear has; exceedingInstallPoints is then the excess, else 0.
        /// </summary>
        public bool CanFuse(SMGear gear, SMPerk basePerk, List<SMPerk> consumedPerks, out int exceedingInstallPoints)
        {
            exceedingInstallPoints = 0;
            if (gear.IsAlreadyAdded(basePerk))
            {
                int newLevel = GetFusionInfo(basePerk, consumedPerks).NewLevel;
                int addedInstallPoints = basePerk.StatsForLevel(newLevel).InstallPoints - basePerk.InstallPoints;
                exceedingInstallPoints = Math.Max(0, addedInstallPoints - gear.AvailableInstallPoints);
            }
            return exceedingInstallPoints == 0;
        }

        public bool CanInstallAnyPerkInGear(SMGear gear)
        {
            return FindPerksInInventory(GearCategory.all, true)
                .Any(perk => CheckInstall(gear, perk) == PerkInstallMessage.CanAdd);
        }

        /// <summary>
        /// Installs the perk if it fits: not in this gear yet, the gear's category (or core, which
        /// fits every gear), a free slot and enough free install points.
        /// </summary>
        public bool TryInstallPerk(SMGear gear, SMPerk perk, out PerkInstallMessage message)
        {
            message = CheckInstall(gear, perk);
            if (message != PerkInstallMessage.CanAdd)
            {
                return false;
            }
            gear._gearItem.TryAddPerk(perk._perkItem);
            PerksChanged(gear);
            return true;
        }

        public void RemovePerkFromGear(SMGear gear, SMPerk perk)
        {
            gear._gearItem.GetInstalledPerks().RemoveAll(installed => installed.UUID == perk._perkItem.UUID);
            PerksChanged(gear);
        }

        public void RemoveAllPerks(SMGear gear)
        {
            gear._gearItem.GetInstalledPerks().Clear();
            PerksChanged(gear);
        }

        /// <summary>
        /// Installs perks not installed anywhere, those with the most install points first, while
        /// they fit.
        /// </summary>
        public void AutoFillPerks(SMGear gear)
        {
            List<SMPerk> loosePerks = FindPerksInInventory(GearCategory.all, true)
                .OrderByDescending(perk => perk.InstallPoints)
                .ToList();
            foreach (SMPerk perk in loosePerks)
            {
                if (CheckInstall(gear, perk) == PerkInstallMessage.CanAdd)
                {
                    gear._gearItem.TryAddPerk(perk._perkItem);
                }
            }
            PerksChanged(gear);
        }

        public IEnumerable<SMPerk> FindPerksInInventory(GearCategory category, bool skipInstalledPerks = false)
        {
            return FindPerkItemsInInventory(category, skipInstalledPerks).Select(perk => new SMPerk(perk));
        }

        /// <summary>
        /// The perks of the category, or all perks for GearCategory.all.
        /// </summary>
        public IEnumerable<PerkItem> FindPerkItemsInInventory(GearCategory category = GearCategory.all,
            bool skipInstalledPerks = false)
        {
            IEnumerable<PerkItem> perks = Persistency.Inventory.Perks.Cast<PerkItem>()
                .Where(perk => category == GearCategory.all || perk.PerkDefinition.Category == category);
            if (!skipInstalledPerks)
            {
                return perks;
            }
            HashSet<string> installed = new HashSet<string>(FindAllInstalledPerks().Select(perk => perk._perkItem.UUID));
            return perks.Where(perk => !installed.Contains(perk.UUID));
        }

        public IEnumerable<SMPerk> FindAllInstalledPerks()
        {
            return Persistency.Inventory.Gears.Cast<GearItem>()
                .SelectMany(gear => gear.GetInstalledPerks())
                .Select(perk => new SMPerk(perk));
        }

        /// <summary>
        /// The other owned perks with the same ID.
        /// </summary>
        public IEnumerable<PerkItem> FindPerkItemDuplicates(SMPerk perk)
        {
            return FindPerkItemsInInventory()
                .Where(item => item.Id == perk.ID && item.UUID != perk._perkItem.UUID);
        }

        public bool IsPerkInstalled(string perkID)
        {
            return FindAllInstalledPerks().Any(perk => perk.ID == perkID);
        }

        /// <summary>
        /// The owned perks with the same ID as the perk, the perk itself included.
        /// </summary>
        public int CountPerksInInventory(SMPerk perk, bool skipInstalledPerks = true)
        {
            return FindPerkItemsInInventory(GearCategory.all, skipInstalledPerks).Count(item => item.Id == perk.ID);
        }

        public void StoreGearDefinition(string storageKey, IGearDefinition gearDefinition)
        {
            _storedGearDefinitions[storageKey] = gearDefinition;
        }

        /// <summary>
        /// A null gear (none owned in the category yet) stores null, which readers take as
        /// nothing to compare with.
        /// </summary>
        public void StoreGearDefinition(string storageKey, SMGear gear)
        {
            StoreGearDefinition(storageKey, gear == null ? null : gear.Stats);
        }

        /// <summary>
        /// Null when nothing is stored under the key.
        /// </summary>
        public IGearDefinition GetStoredGearDefinition(string storageKey)
        {
            IGearDefinition gearDefinition;
            _storedGearDefinitions.TryGetValue(storageKey, out gearDefinition);
            return gearDefinition;
        }

        public void ClearStoredGearDefinition(string storageKey)
        {
            _storedGearDefinitions.Remove(storageKey);
        }

        /// <summary>
        /// SMDropResult carries no items, so this is the reward as the inventory holds it: the
        /// newest perk, as the reward is placed before it is shown.
        /// </summary>
        public SMPerk GetCheckoutRewardPerk(SMDropResult checkoutReward)
        {
            PerkItem perk = Persistency.Inventory.Perks.Cast<PerkItem>().LastOrDefault();
            return perk == null ? null : new SMPerk(perk);
        }

        static XPDefinition PerkCurve
        {
            get { return Definitions.XPs.GetByID(PERK_XP_CURVE); }
        }

        internal static int XpForPerkLevel(int level)
        {
            return PerkCurve.GetXpForLevel(level + 1);
        }

        static PerkInstallMessage CheckInstall(SMGear gear, SMPerk perk)
        {
            if (gear.IsAlreadyAdded(perk))
                return PerkInstallMessage.IsAlreadyAdded;
            if (perk.Category != gear.Category && perk.Category != GearCategory.core)
                return PerkInstallMessage.IsDifferentCategory;
            if (gear.AvailableSlots <= 0)
                return PerkInstallMessage.AllSlotsAreOccupied;
            if (perk.InstallPoints > gear.AvailableInstallPoints)
                return PerkInstallMessage.ExceedsInstallPoints;
            return PerkInstallMessage.CanAdd;
        }

        /// <summary>
        /// Armor as SMArmor, weapons as SMWeapon, boosts as SMGear; null for no item.
        /// </summary>
        static SMGear ToModel(GearItem item)
        {
            if (item == null)
                return null;
            switch (item.GearDefinition.EquipmentType)
            {
                case EquipmentType.Armor:
                    return new SMArmor(item);
                case EquipmentType.Boost:
                    return new SMGear(item);
                default:
                    return new SMWeapon(item);
            }
        }
    }
}
