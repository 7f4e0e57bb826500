/*
 * Builds the shop catalogue once, in the constructor, from the shop weapon, shop armor and
 * blueprint definitions. Each entry becomes a ShopItem wrapping a weapon or armor gear, stored
 * both in a per-equipment-type list and in a lookup by item ID, with gears and blueprints kept in
 * separate dictionaries. Queries filter the blueprints by gear category and by sale rules that
 * read each blueprint's cost and mission completion from MissionService. It also converts a coin
 * or token cost into a Money price through named equations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

namespace PocketShooter
{
    public class ShopService : AbstractService, IShopService
    {
        /// <summary>
        /// Per-type lists are created in CreateGear; the add methods below rely on CreateGear
        /// having run first for that type.
        /// </summary>
        private readonly Dictionary<EquipmentType, List<ShopItem>> _gears;
        private readonly Dictionary<EquipmentType, List<ShopItem>> _blueprints;
        private readonly Dictionary<string, ShopItem> _allGears; // Gears for sale
        private readonly Dictionary<string, ShopItem> _allBlueprints; // Blueprints for sale

        public ShopService()
        {
            _gears = new Dictionary<EquipmentType, List<ShopItem>>();
            _blueprints = new Dictionary<EquipmentType, List<ShopItem>>();
            _allGears = new Dictionary<string, ShopItem>();
            _allBlueprints = new Dictionary<string, ShopItem>();

            foreach (ShopWeaponDefinition weaponDefinition in Definitions.ShopWeapons.All)
            {
                SMGear weapon = CreateGear(weaponDefinition);
                // Only one level in shop
                AddGearToList(weapon, 0);
            }

            foreach (ShopArmorDefinition armorDefinition in Definitions.ShopArmors.All)
            {
                SMGear armor = CreateGear(armorDefinition);
                // Only one level in shop
                AddGearToList(armor, 0);
            }

            CreateListOfBlueprints();
        }

        public GearCategory SelectedCategory { get; set; }

        private void AddGearToList(SMGear gear, int shopOrder)
        {
            ShopItem item = new ShopItem(gear, shopOrder);
            // The indexer requires the list for this type to exist already; Dictionary throws
            // KeyNotFoundException when the key is missing.
            _gears[gear.EquipmentType].Add(item);
            // Dictionary.Add throws on a duplicate key, so two items with the same ID stop
            // construction.
            _allGears.Add(item.ID, item);
        }

        private void AddBlueprintToList(BlueprintDefinition definition, SMGear gear, int shopOrder)
        {
            ShopItem blueprintItem = new ShopItem(definition, gear, shopOrder);
            _blueprints[gear.EquipmentType].Add(blueprintItem);
            _allBlueprints.Add(blueprintItem.ID, blueprintItem);
        }

        private void CreateListOfBlueprints()
        {
            foreach (BlueprintDefinition blueprintDefinition in Definitions.Items.Blueprints.All)
            {
                // Primary and secondary blueprints both look up shop weapons, and armor blueprints
                // look up shop armors. Any other blueprint type adds nothing.
                switch (blueprintDefinition.Type)
                {
                    case BlueprintDefinition.BlueprintType.primary:
                        IGearDefinition primaryDefinition = Definitions.ShopWeapons.GetByID(blueprintDefinition.crafted_id);
                        SMGear primaryGear = CreateGear(primaryDefinition, true);
                        AddBlueprintToList(blueprintDefinition, primaryGear, blueprintDefinition.ShopOrder);
                        break;
                    case BlueprintDefinition.BlueprintType.secondary:
                        IGearDefinition secondaryDefinition = Definitions.ShopWeapons.GetByID(blueprintDefinition.crafted_id);
                        SMGear secondaryGear = CreateGear(secondaryDefinition, true);
                        AddBlueprintToList(blueprintDefinition, secondaryGear, blueprintDefinition.ShopOrder);
                        break;
                    case BlueprintDefinition.BlueprintType.armor:
                        IGearDefinition armorDefinition = Definitions.ShopArmors.GetByID(blueprintDefinition.crafted_id);
                        SMGear armorGear = CreateGear(armorDefinition, true);
                        AddBlueprintToList(blueprintDefinition, armorGear, blueprintDefinition.ShopOrder);
                        break;
                }

            }
        }

        /// <summary>
        /// Picks armor or weapon gear from the definition's EquipmentType, then makes sure the
        /// matching per-type list exists in the gear or blueprint dictionary.
        /// </summary>
        private SMGear CreateGear(IGearDefinition definition, bool isBlueprint = false)
        {
            var id = definition.ID();
            SMGear gear;
            if (definition.EquipmentType == EquipmentType.Armor) {
                gear = new SMArmor(new GearItem(id));
            } else {
                gear = new SMWeapon(new GearItem(id));
            }

            var type = gear.EquipmentType;

            // Every non-armor type becomes an SMWeapon, so this checks that the gear's own
            // reported type agrees with the definition.
            PSAssert.Validate(type == definition.EquipmentType, "equipment type mismatch");

            if (!isBlueprint) {
                if (!_gears.ContainsKey(type)) {
                    _gears[type] = new List<ShopItem>();
                }
            } else if (!_blueprints.ContainsKey(type)) {
                _blueprints[type] = new List<ShopItem>();
            }

            return gear;
        }

        private void NotFoundThingError(string type, string id) {
            Debug.LogError("Could not find in shop " + type + ": " + id);
        }
        
        public ShopItem GetGearAsShopItem (string id){
            ShopItem item;
            if(_allGears.TryGetValue(id, out item))
            {
                return item;
            }
            
            // A missing ID is logged and null is returned, so callers must handle null.
            NotFoundThingError("gear", id);
            return null;
        }
        
        public Currency CalculateGemCostFor (Currency cost){
            
            string eqId;
            switch (cost.Type)
            {
            // Only coins and tokens have a conversion equation; any other currency type throws.
            case CurrencyType.Coins: eqId = "coin_conversion"; break;
            case CurrencyType.Tokens: eqId = "token_conversion"; break;
            default: throw new ArgumentOutOfRangeException("currencyType");
            }
            
            string error = string.Empty;
            // The solver reports problems through error, which is checked after the assert on the
            // result.
            float result = EquationSolver.Solve(eqId, cost.Amount, ref error);
            PSAssert.Validate(result > 0, "Invalid amount in soft-for-hard currency transaction; check if equations are fine");

            if (!string.IsNullOrEmpty(error)){
                throw new System.Exception(error);
            }
            
            // The float result is rounded to a whole amount; e.g. 12.6 becomes 13.
            return Currency.Money(Mathf.RoundToInt(result));
        }

        private static List<EquipmentType> EquipmentTypeForCategory(GearCategory category) {
            List<EquipmentType> result = new List<EquipmentType>();

            // Maps a UI category to equipment types. all gives all three, armor gives Armor, rkt
            // gives Secondary, and smg and shot both give Primary. Any other category gives an
            // empty list, so nothing matches.
            switch (category) {
                case GearCategory.all:
                    result.Add(EquipmentType.Armor);
                    result.Add(EquipmentType.Primary);
                    result.Add(EquipmentType.Secondary);
                    return result;
                case GearCategory.armor:
                    result.Add(EquipmentType.Armor);
                    return result;
                case GearCategory.rkt:
                    result.Add(EquipmentType.Secondary);
                    return result;
                case GearCategory.smg:
                case GearCategory.shot:
                    result.Add(EquipmentType.Primary);
                    return result;

                default:
                    return result;
            }
        }

        public List<ShopItem> GetBlueprintListForCategory(GearCategory category) {
            var result = new List<ShopItem>();

            List<EquipmentType> equipmentTypes = EquipmentTypeForCategory(category);

            foreach (var type in equipmentTypes) {
                // A per-type list exists only once a blueprint of that type is added, so a type
                // without blueprints adds nothing.
                List<ShopItem> blueprints;
                if (!_blueprints.TryGetValue(type, out blueprints)) {
                    continue;
                }
                // For a specific category, items are also filtered by the gear's own Category, so
                // smg and shot each see only their own Primary weapons; all skips that filter.
                result.AddRange(blueprints.FindAll(shopItem => (category == GearCategory.all || shopItem.Gear.Category == category) && IsBlueprintForSale(shopItem.BlueprintHeld)));
            }

            return result;
        }

        
        /// <summary>
        /// Gets all blueprint items currently for sale.
        /// </summary>
        /// <returns>The blueprint items for sale.</returns>
        public IEnumerable<ShopItem> GetAllItemsForSale()
        {
            return _allBlueprints.Values.Where(item => IsBlueprintForSale(item.BlueprintHeld));
        }

        
        // ---------------------------------------------------------------------
        // Blueprint shop conditions realated methods 
        // ---------------------------------------------------------------------
        
        // Perform a check to see if the shop blueprint should be displayed in the shop.
        private bool IsBlueprintForSale(BlueprintDefinition blueprintDefinition) {
            // A cost of zero or less hides the item before any mission check.
            if (blueprintDefinition.ParamsCost.Cost().Amount <= 0) {
                return false;
            }
            // Looked up on every call, so MissionService must be registered before any sale query.
            MissionService missionService = ServiceLocator.Get<MissionService>();
            // ShopShow names a mission that must be complete before the item shows, and ShopHide
            // names one whose completion hides it. With both set, the item is for sale only after
            // ShopShow is complete and until ShopHide is complete.
            if (!string.IsNullOrEmpty(blueprintDefinition.ShopShow)) {
                bool unlocked = missionService.IsMissionComplete(blueprintDefinition.ShopShow);
                if (!unlocked) {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(blueprintDefinition.ShopHide)) {
                bool locked = missionService.IsMissionComplete(blueprintDefinition.ShopHide);
                if (locked) {
                    return false;
                }
            }
            return true;
        }
    }
}
