/*
 * Central gear and perk service: lookups of owned and equipped gear by ID, type or category, perk
 * inventory queries, fusion cost and checks, and keyed storage of gear definitions. Events report
 * perk changes, fusions and gear level-ups.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
	public interface IGearService : IService
	{
		event Action<SMGear> PerksChanged;
		event Action FusionHappened;
		event Action<SMGear> GearLevelUp;
		
		SMSelectionContext SelectionContext { get; }

		SMGear GetGear(string gearID);
		SMWeapon GetWeapon(GearItem gearItem);
		SMGear GetEquippedGear(EquipmentType type);
		SMWeapon GetEquippedWeapon(EquipmentType type);
		SMWeapon GetEquippedPrimaryWeapon();
		bool OwnsSecondaryWeapon();
		bool OwnsEquipment(EquipmentType equipmentType);
		SMWeapon GetEquippedSecondaryWeapon();
		SMArmor GetEquippedArmor();
		bool OwnsArmor();
		bool IsGearEquipped(string gearId);
		List<SMWeapon> GetPrimaries();
		List<SMWeapon> GetSecondaries();
		List<SMArmor> GetArmors();
		List<SMGear> GetBoosts();
		void AddGear(SMGear gear);
		bool OwnsGear(SMGear gear);
		SMGear GetBestOwnedGear(GearCategory category);
		Currency GetFusionCost(SMPerk basePerk, List<SMPerk> consumedPerks);
		FusionInfo GetFusionInfo(SMPerk basePerk, List<SMPerk> consumedPerks = null);
		/// <summary>
		/// Besides the bool, reports exceedingInstallPoints through an out parameter, which C#
		/// requires to be set on every return.
		/// </summary>
		bool CanFuse(SMGear gear, SMPerk basePerk, List<SMPerk> consumedPerks, out int exceedingInstallPoints);
		bool CanInstallAnyPerkInGear(SMGear gear);
		IEnumerable<SMPerk> FindPerksInInventory(GearCategory category, bool skipInstalledPerks = false);
		/// <summary>
		/// Defaults differ: FindPerksInInventory needs a category while this one defaults to all,
		/// and CountPerksInInventory skips installed perks by default while these two do not.
		/// </summary>
		IEnumerable<PerkItem> FindPerkItemsInInventory(GearCategory category = GearCategory.all, bool skipInstalledPerks = false);
		IEnumerable<SMPerk> FindAllInstalledPerks();
		IEnumerable<PerkItem> FindPerkItemDuplicates(SMPerk perk);
		bool IsPerkInstalled(string perkID);
		int CountPerksInInventory(SMPerk perk, bool skipInstalledPerks = true);

		/// <summary>
		/// Stored definitions are keyed by storageKey; the same key reads them back and clears
		/// them.
		/// </summary>
		void StoreGearDefinition(string storageKey, IGearDefinition gearDefinition);
		void StoreGearDefinition(string storageKey, SMGear gear);
		IGearDefinition GetStoredGearDefinition(string storageKey);		
		void ClearStoredGearDefinition(string storageKey);

		SMPerk GetCheckoutRewardPerk(SMDropResult checkoutReward);
	}
}
