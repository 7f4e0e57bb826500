/*
 * Keeps a player's owned items in two lists. Plain items are merged by id into one entry with a
 * running amount, while levelable items are kept one entry per instance and looked up by UUID.
 * Filtering properties split both lists by checking ids against the Definitions catalogs, and
 * equipped gear is tracked as a map from equipment slot to item UUID. Adding routes currency-like
 * ids to player and energy services instead of storing them. AsJson and FromJson round-trip perks,
 * gear, materials, blueprints and the perk pack counter, parsing perks before gear so that
 * installed perks can be found by UUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    public class Inventory {
    
        /// <summary>
        /// Plain items merged by id: DoAdd keeps at most one entry per id, and its Amount is the
        /// sum of every addition.
        /// </summary>
        public List<Item> StackableItems { get; private set; }
        /// <summary>
        /// One entry per owned instance, so several entries can share an id and are told apart by
        /// UUID.
        /// </summary>
        public List<LevelableItem> NonStackableItems { get; private set; }
        /// <summary>
        /// Maps each equipment slot to the UUID of its equipped item, so there is one item per
        /// slot; GetEquippedGear finds it only if that UUID is also in NonStackableItems.
        /// </summary>
        public Dictionary<EquipmentType, string> EquippedGear;
        public string EquippedBoosterID;

        //
        // stackable getters
        //

        public List<Item> Materials {
            get {
                // FindAll builds a new list on every read, so changing the returned list does not
                // change the inventory, though the items in it are shared.
                return StackableItems.FindAll((item) => Definitions.Items.Materials.HasID(item.Definition.id));
            }
        }

        public List<Item> Blueprints {
            get {
                return StackableItems.FindAll((item) => Definitions.Items.Blueprints.HasID(item.Definition.id));
            }
        }


        //
        // non-stackable getters
        //

        public List<LevelableItem> Primaries {
            get {
                return NonStackableItems.FindAll((item) => Definitions.ShopWeapons.HasPrimary(item.Definition.id));
            }
        }
    
        public List<LevelableItem> Secondaries {
            get {
                return NonStackableItems.FindAll((item) => Definitions.ShopWeapons.HasSecondary(item.Definition.id));
            }
        }
    
        public List<LevelableItem> Armors {
            get {
                return NonStackableItems.FindAll((item) => Definitions.ShopArmors.HasID(item.Definition.id));
            }
        }

        public List<LevelableItem> Gears {
            get {
                return NonStackableItems.FindAll((item) => {
                    string id = item.Definition.id;
                    // The union of armors, primaries and secondaries; SerializePerks casts every
                    // entry here to GearItem.
                    return Definitions.ShopArmors.HasID(id) || 
                            Definitions.ShopWeapons.HasPrimary(id) || 
                            Definitions.ShopWeapons.HasSecondary(id);
                });
            }
        }
    
        public List<LevelableItem> Perks {
            get {
                return NonStackableItems.FindAll((item) => Definitions.Items.Perks.HasID(item.Definition.id));
            }
        }
    
        public List<LevelableItem> Boosts {
            get {
                return NonStackableItems.FindAll((item) => Definitions.Items.Boosters.HasID(item.Definition.id));
            }
        }

        /// <summary>
        /// Perk packs are counted here rather than stored as items; DoAdd adds to this count and
        /// FromJson overwrites it.
        /// </summary>
        public int PerkPackCount {
            get;
            set;
        }

        /// <summary>
        /// Starts with an empty delegate so EquipGear can raise the event with no subscribers and
        /// no null check.
        /// </summary>
        public event Action EquippedNewGear = delegate {};

        public Inventory()
        {
            StackableItems = new List<Item>();
            NonStackableItems = new List<LevelableItem>();
            EquippedGear = new Dictionary<EquipmentType, string>();
            PerkPackCount = 0;
        }

        public override string ToString() {
            return string.Format("Inventory - items: {0}/{1}, mats: {2}, bps: {3}, pri: {4}, sec: {5}, armors: {6}, perks: {7}, boosts: {8}, equipped: {9} / {10}", 
                StackableItems.Count, NonStackableItems.Count,
                Materials.Count, Blueprints.Count, 
                Primaries.Count, Secondaries.Count, Armors.Count, Perks.Count, Boosts.Count,
                EquippedGear.Count, EquippedBoosterID);
        }

        /// <summary>
        /// Use in this context ONLY with stackable items!
        /// </summary>
        public Item GetStackable(string id) {
            PSAssert.Validate(!String.IsNullOrEmpty(id), "invalid id");
            return StackableItems.Find( (item) => item.Id == id );
        }

        public LevelableItem GetNonStackableByUUID(string uuid) {
            // Find returns null when no instance has this UUID, and GetEquippedGear relies on
            // that.
            return NonStackableItems.Find( (item) => item.UUID == uuid );
        }

        public LevelableItem GetFirstNonStackableByID(string id) {
            return NonStackableItems.Find( (item) => item.Id == id );
        }
    
        public bool OwnsItem(string id)
        {
            // GetStackable asserts that the id is non-empty, so OwnsItem has the same
            // precondition.
            var stackableResult = this.GetStackable(id);
            if (stackableResult != null)
            {
                return true;
            }
            return this.GetFirstNonStackableByID(id) != null;

        }
    
        /// <summary>
        /// Use in this context ONLY with stackable items!
        /// </summary>
        public int GetStackableAmount(string id) {
            Item item = GetStackable(id);
            
            // A missing entry counts as zero, so HasEnough(id, 0) is true for any valid id.
            if (item == null) {
                return 0;
            }
            
            return item.Amount;
        }
    
        public void Add(IEnumerable<Item> items) {
            PSAssert.IsNotNull(items, "invalid list param");
            foreach (Item item in items) { 
                DoAdd(item);
            }
        } 

        public Item Add(Item item) {
            DoAdd(item);
            return item;
        }

        private void DoAdd(Item item) {
            PSDebug.LogInfo(string.Format("inventory: adding {0}", item));

            PSAssert.IsNotNull(item, "invalid item param");

            PlayerService pService = ServiceLocator.Get<PlayerService>();

            // Currency-like ids are never stored. Money, coins and tokens go to PlayerService,
            // energy goes to EnergyService, and perkpacks only raises PerkPackCount, so OwnsItem
            // and GetStackableAmount report nothing for them.
            switch (item.Id) {
            case "money":
                pService.PlaceMoney(item.Amount);
                break;
            case "coins":
                pService.PlaceCoins(item.Amount);
                break;
            case "energy":
                ServiceLocator.Get<EnergyService>().PlaceEnergy(item.Amount);
                break;
            case "tokens":
                pService.PlaceTokens(item.Amount);
                break;
            case "perkpacks":
                PerkPackCount += item.Amount;
                break;
            default:
                // IsSubclassOf is strict, so only types derived from LevelableItem are kept as
                // separate instances; anything else is merged into the stackable list.
                if (item.GetType().IsSubclassOf(typeof(LevelableItem))) {
                    NonStackableItems.Add((LevelableItem) item);
                } else { 
                    var inventoryStackable = GetStackable(item.Id);
                    if (inventoryStackable == null) {
                        // A new Item is stored instead of the passed one, so later changes to the
                        // stored amount leave the caller's object alone. For example, adding 2 and
                        // then 3 of one material leaves a single entry with Amount 5.
                        StackableItems.Add(new Item(item.Id, item.Amount));
                    } else { 
                        inventoryStackable.Amount += item.Amount;
                    }
                }
                break;
            }
        }
    
        public void Remove (Item item) {
        
            PSAssert.Validate(item != null, "invalid item param");

            // List.Remove matches by reference here, so the caller must pass the exact object held
            // in NonStackableItems.
            if (item.GetType().IsSubclassOf(typeof(LevelableItem))) {
                var consumed = (LevelableItem) item;
            
                PSDebug.Log("inventory: removing non stackable: " + consumed.Id + " UUID: " + consumed.UUID);
            
                NonStackableItems.Remove(consumed);
            } else {
                var stackable = GetStackable(item.Id);    
            
                if (stackable == null) { 
                    PSDebug.Log("inventory: did not own item " + item.Id);        
                    return;
                }
            
                // Removal is all or nothing: if 2 are owned and 3 are removed, it logs and leaves
                // the amount at 2.
                if (stackable.Amount < item.Amount) { 
                    PSDebug.Log("inventory: did not own enough of item " + item.Id);
                
                    return;
                }
            
                stackable.Amount -= item.Amount;
            
                // Emptied entries are dropped. Owning 3 and removing 3 gives 0, which removes the
                // entry, so GetStackable then returns null.
                if (stackable.Amount < 1) {
                    StackableItems.Remove(stackable);
                    PSDebug.LogInfo(string.Format("inventory: removing {0}", stackable));
                }
            }
        }

        public void Remove (string id, int amount = 1) {
            // This builds a temporary plain Item, so this overload only ever reaches the stackable
            // branch.
            Remove (new Item(id, amount));
        }

        public bool HasEnough (string id, int amount) {
            return this.GetStackableAmount(id) >= amount;
        }

        public bool HasEnough (Item item) {
            PSAssert.Validate(item != null, "invalid item param");
            
            return HasEnough(item.Id, item.Amount);
        }

        public void EquipGear(GearItem item)
        {
            PSDebug.Log("inventory: equip gear " + item.GearDefinition.ID() + " UUID: " + item.UUID);

            // Overwrites the slot, so the item equipped there before stays owned but no longer
            // counts as equipped.
            EquippedGear[item.GearDefinition.EquipmentType] = item.UUID;
            EquippedNewGear();
        }

        public GearItem GetEquippedGear(EquipmentType equipmentType)
        {
            string uuid;
            if (EquippedGear.TryGetValue(equipmentType, out uuid))
                return (GearItem)GetNonStackableByUUID(uuid);
            return null;
        }

        public bool IsEquipped(string uuid)
        {
            return EquippedGear.ContainsValue(uuid);
        }

        public bool HasFused(string perkID)
        {
            // A perk counts as fused when any owned instance with this id has a Level above zero.
            IEnumerable<LevelableItem> filtered = NonStackableItems.Where(item => item.Id == perkID);
            if (filtered == null) return false;
            foreach (LevelableItem perk in filtered)
            {
                if (perk.Level > 0) return true;
            }
            return false;
        }

        public Dictionary<string, object> AsJson()
        {
            var result = new Dictionary<string, object>();
            result.Add("perks", SerializePerks());
            result.Add("gears", Gears.Select(gear =>
                {
                    var savedItem = gear.AsJson();
                    // The equipped flag is written only when true, and FromJson treats any value
                    // present under it as equipped.
                    if (IsEquipped(gear.UUID)) { savedItem.Add("equipped", true); }
                    return savedItem;
                }).ToList());
            result.Add("materials",
                    Materials
                        .Where(material => material.Amount > 0)
                        .Select(x => x.AsJson())
                        .ToList());
            result.Add("blueprints",
                    Blueprints
                        .Select(x => x.AsJson())
                        .ToList());
            result.Add("perkPackCount", PerkPackCount);
            return result;
        }

        private List<Dictionary<string, object>> SerializePerks(){

            var serializedPerks = new List<Dictionary<string, object>>();

            // Gathers the UUIDs of every perk installed in any gear, so each perk below can be
            // sorted as installed or spare.
            var installedPerks = Gears.Cast<GearItem>().SelectMany(x => 
                x.GetInstalledPerks().Select(p => p.UUID)).ToHashSet();

            var groupedPerks = from p in this.Perks 
                               group p by p.Id + p.XP into perkGroup
                               select perkGroup;

            foreach (var group in groupedPerks) {
                int numUnequipped = 0;
                LevelableItem unequippedSample = null;

                foreach (var perk in group) {
                    
                    // Installed perks are written one by one with their uuid, the same value gear
                    // records list under "perks", so FromJson can reattach them.
                    if (installedPerks.Contains(perk.UUID)) {
                        var saveData = perk.AsJson();
                        saveData["uuid"] = perk.UUID;
                        serializedPerks.Add(saveData);
                    } else {
                        unequippedSample = perk;
                        numUnequipped++;
                    }
                }

                // The spare perks in a group collapse into one record, taken from the last one
                // seen, and "amount" is added only when there is more than one. For example, three
                // spare perks with one id and XP become one record with amount 3, which ParseItems
                // expands back into three items.
                if (unequippedSample != null) {
                    var saveData = unequippedSample.AsJson();
                    if (numUnequipped > 1) 
                        saveData["amount"] = numUnequipped;
                    
                    serializedPerks.Add(saveData);
                }
            }

            return serializedPerks;
        }

        public void FromJson(Dictionary<string, object> json)
        {
            // Missing sections fall back to this empty list, so an absent key parses as no items.
            var defaultList = Enumerable.Empty<object>().ToList();

            var perks = (json.Get("perks", defaultList) as List<object>);
            var  gears = (json.Get("gears", defaultList) as List<object>);
            var  mats = (json.Get("materials", defaultList) as List<object>);
            var  bps = (json.Get("blueprints", defaultList) as List<object>);

            // Perks must be added before gear is parsed, because the gear postProcess looks up
            // installed perk UUIDs with GetNonStackableByUUID.
            NonStackableItems.AddRange(ParseItems<PerkItem>(perks, true).Cast<LevelableItem>());
            NonStackableItems.AddRange(ParseItems<GearItem>(
                gears,
                postProcess: (raw, gear) => {

                    var installed = (List<object>)raw.Get("perks", defaultList);
                    foreach (string uuid in installed.Cast<string>()) {
                        // An unknown UUID gives null here, and that null is passed to TryAddPerk
                        // as is.
                        gear.TryAddPerk(GetNonStackableByUUID(uuid) as PerkItem);
                    }

                    var isEquipped = raw.Get("equipped", null);
                    if (isEquipped != null) {
                        // Equipped slots are restored directly, without raising EquippedNewGear.
                        EquippedGear[gear.GearDefinition.EquipmentType] = gear.UUID;
                    }

                    return gear;
                }).Cast<LevelableItem>());

            StackableItems.AddRange(ParseItems<Item>(bps));
            StackableItems.AddRange(ParseItems<Item>(mats));

            // The stored value must be a boxed long, and a missing key gives 0.
            PerkPackCount = Convert.ToInt32((long)json.Get("perkPackCount", 0L));
            
        }

        /// <summary>
        /// Each raw dictionary becomes one item. With materializeAmount and an "amount" above one,
        /// it becomes that many separately parsed items. Any result whose Id is the empty string is
        /// then dropped.
        /// </summary>
        private static IEnumerable<T> ParseItems<T>(List<object> raw, bool materializeAmount = false, Func<Dictionary<string, object>, T, T> postProcess = null) where T : Item, new() {
            return raw.Cast<Dictionary<string, object>>()
                .Select(rawItem => {
                    if (materializeAmount) {
                        // The amount must be boxed as a long, and it defaults to 1 when the key is
                        // missing.
                        var amount = (long)rawItem.Get("amount", 1L);
                        if (amount > 1) {
                            var materializedItems = new T[amount];
                            // Fills the array from the last index down: an amount of 3 fills
                            // indices 2, 1 and 0, each with its own parsed item.
                            for (--amount; amount >= 0; --amount) {
                                materializedItems[amount] = CreateItem(rawItem, postProcess);
                            }

                            return materializedItems;
                        }
                    } 

                    return CreateItem(rawItem, postProcess).Yield();
                })
                .SelectMany(p => p)
                .Where(item => item.Id != string.Empty);
        }

        private static T CreateItem<T>(Dictionary<string, object> raw_item, Func<Dictionary<string, object>, T, T> postProcess) where T : Item, new() {
            var item = new T();
            try
            {
                item.FromJson(raw_item);
                if (postProcess != null) {
                    postProcess(raw_item, item);
                }
            } 
            catch (Exception ex)
            {
                // The item is still returned after a failed parse, and the caller's Id filter
                // decides whether it is kept.
                PSDebug.LogError("Could not initialize item. Dropping {0}", ex);
            }
            return item;
        }

        /// <summary>
        /// Perk and gear definitions give fresh single instances and ignore amount, perkpacks gives
        /// a FakePerkPackItem carrying the amount, and any other id gives a plain Item.
        /// </summary>
        public static Item CreateItem(string itemID, int amount) {
            var itemDef = Definitions.Items.GetItemDefinition(itemID);
            if (itemDef is PerkDefinition)
                return new PerkItem(itemID);
            else if (itemDef is IGearDefinition)
                return new GearItem(itemID);

            if (string.Compare(itemID, "perkpacks") == 0) {
                // The actual perk pack count is stored in inventory, not as an item
                return new FakePerkPackItem(amount);
            }

            return new Item(itemID, amount);
        }
    }
}
