/*
 * Groups the item registries and resolves an id by trying them in a fixed order: in-game items,
 * currencies, boosters, materials, blueprints, shop gear, then perks. The first registry that
 * holds the id wins, so an id present in two registries resolves to the earlier one. Shop gear is
 * read from the global Definitions weapon and armor registries rather than from fields of this
 * class.
 */
using System;

namespace PocketShooter
{
	[Serializable]
	public class Items
	{
		public readonly DefinitionsRegistry<ItemDefinition> InGame = new DefinitionsRegistry<ItemDefinition>();
		public readonly DefinitionsRegistry<BoosterDefinition> Boosters = new DefinitionsRegistry<BoosterDefinition>();
		public readonly DefinitionsRegistry<ItemDefinition> Materials = new DefinitionsRegistry<ItemDefinition>();
		public readonly DefinitionsRegistry<BlueprintDefinition> Blueprints = new DefinitionsRegistry<BlueprintDefinition>();
		public readonly DefinitionsRegistry<CurrencyDefinition> CurrencyTemplates = new DefinitionsRegistry<CurrencyDefinition>();
		public readonly Perks Perks = new Perks();

		private static ItemDefinition GetGear(string id)
		{
			// Weapons are checked before armor. The found gear is cast to ItemDefinition, and that
			// cast throws if the gear type is not one.
			IGearDefinition gearDefinition = Definitions.ShopWeapons.AllDictionary.Get<string, ShopWeaponDefinition>(id);
			if (gearDefinition != null)
			{
				return (ItemDefinition)gearDefinition;
			}
			gearDefinition = Definitions.ShopArmors.AllDictionary.Get<string, ShopArmorDefinition>(id);
			return gearDefinition == null ? null : (ItemDefinition)gearDefinition;
		}

		public ItemDefinition GetItemDefinition(string id)
		{
			ItemDefinition itemDefinition = InGame.AllDictionary.Get(id);
			if (itemDefinition != null)
			{
				return itemDefinition;
			}
			itemDefinition = CurrencyTemplates.AllDictionary.Get(id);
			if (itemDefinition != null)
			{
				return itemDefinition;
			}
            itemDefinition = Boosters.AllDictionary.Get(id);
            if (itemDefinition != null)
            {
                return itemDefinition;
            }
            itemDefinition = Materials.AllDictionary.Get(id);
			if (itemDefinition != null)
			{
				return itemDefinition;
			}
            itemDefinition = Blueprints.AllDictionary.Get(id);
			if (itemDefinition != null)
			{
				return itemDefinition;
			}
			itemDefinition = GetGear(id);
			if (itemDefinition != null)
			{
				return itemDefinition;
			}
			itemDefinition = GetPerkDefinition(id);
			if (itemDefinition != null)
			{
				return itemDefinition;
			}
			// Null when no registry knows the id.
			return null;
		}
		
		public PerkDefinition GetPerkDefinition(string id)
		{
			return Perks.AllDictionary.Get(id);
		}
		
		public PerkDefinition GetPerkDefinitionByStateID(int sid)
		{
			return Perks.GetByStateID(sid);
		}

		public PerkDefinition GetPerkDefinitionClone(string id, int level)
		{
			// The id must exist in Perks; otherwise Clone is called on null. The level is set on
			// the object that Clone returns.
			var definition = GetPerkDefinition(id).Clone();
			definition.Level = level;
			return definition;
		}
	}
}
