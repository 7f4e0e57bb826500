/*
 * Turns each bureau calculation row into a CachedCalculationInfo. That record holds a reflected
 * public property of either the shop armor or the shop weapon definition, plus its offset, divisor
 * and weight. The list is built the first time CachedCalculations is read and is then reused.
 * CacheCalculations reuses the list when it exists and recreates it when it is null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
 
namespace PocketShooter
{
	/// <summary>
	/// One resolved calculation row. propertyInfo belongs to ShopArmorDefinition for armor entries
	/// and to ShopWeaponDefinition for weapon entries.
	/// </summary>
	public class CachedCalculationInfo
	{
		public PropertyInfo propertyInfo;
		public EquipmentType equipmentType;
		public int offset;
		public float divisor;
		public float weight;
	}

	[Serializable]
	public class BureauConfigCalculationRegistry : DefinitionsRegistry<BureauConfigCalculationDefinition>
	{
		private bool _calculationsCached;
		
		[NonSerialized] 
		private List<CachedCalculationInfo> _cachedCalculations = new List<CachedCalculationInfo>();
		public List<CachedCalculationInfo> CachedCalculations
		{
			get
			{
				// Built only once. Rows that change in All after the first read are not picked up.
				if (!_calculationsCached)
				{
					CacheCalculations();
					_calculationsCached = true;
				}
				return _cachedCalculations;
			}
		}

		private void CacheCalculations()
		{
			if (_cachedCalculations == null)
			{
				_cachedCalculations = new List<CachedCalculationInfo>();
			}
			else
			{
				_cachedCalculations.Clear();
			}

			foreach (var calculation in All)
			{
				// gear_type is parsed to EquipmentType. Types other than Armor, Primary and
				// Secondary fall through the switch and add no entry.
				EquipmentType equipmentType = EnumUtil.ParseEnum<EquipmentType>(calculation.gear_type);

				switch (equipmentType)
				{
					case EquipmentType.Armor:
						var armorCalculationInfo = new CachedCalculationInfo();
						// GetProperty returns null when no public property has the modifier's
						// name. The entry is still added with a null propertyInfo.
						armorCalculationInfo.propertyInfo = typeof(ShopArmorDefinition).GetProperty(calculation.modifier, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
						armorCalculationInfo.equipmentType = equipmentType;
						armorCalculationInfo.offset = calculation.offset;
						armorCalculationInfo.divisor = calculation.divisor;
						armorCalculationInfo.weight = calculation.weight;
						_cachedCalculations.Add(armorCalculationInfo);
						break;

					case EquipmentType.Primary:
					case EquipmentType.Secondary:
						var primarySecondaryCalculationInfo = new CachedCalculationInfo();
						primarySecondaryCalculationInfo.propertyInfo = typeof(ShopWeaponDefinition).GetProperty(calculation.modifier, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
						primarySecondaryCalculationInfo.equipmentType = equipmentType;
						// For weapons, both offset and divisor are scaled by
						// compatibility_multiplier, and the int cast truncates the offset. For
						// example, offset 5 with multiplier 1.5 gives 7, and divisor 2 becomes 3.
						primarySecondaryCalculationInfo.offset = (int)(calculation.offset * calculation.compatibility_multiplier);
						primarySecondaryCalculationInfo.divisor = calculation.divisor * calculation.compatibility_multiplier;
						primarySecondaryCalculationInfo.weight = calculation.weight;
						_cachedCalculations.Add(primarySecondaryCalculationInfo);
						break;
				}
			}
		}
	}
}
