/*
 * Checks saving and loading of the game state, each test on a fresh save folder. The first boot
 * writes gamestate.json, GameStateService.Write applies a change and saves it, a restart reads the
 * file back, and each persisted component round-trips through its JSON form. Snapshots, export and
 * import are covered too, along with how the inventory stacks, copies and equips items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiniJSON;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game as the start object boots it, saving under a folder of its own.</summary>
    public class GameStateTests : StartedGameTest
    {
        [Fact]
        public void TheFirstStartSavesTheNewPlayerAndTheNextStartLoadsIt()
        {
            string saved = File.ReadAllText(SavedState);
            // A new save starts at generation 0, and the generation is the first key written.
            Assert.StartsWith("{\"gen\":0,", saved);
            Assert.Equal(500, Persistency.PePlayer.Coins);
            // The new player's primary weapon comes with one perk installed.
            Assert.Single(Persistency.Inventory.GetEquippedGear(EquipmentType.Primary).GetInstalledPerks());

            State.Write(() => Persistency.PePlayer.Coins = 42);
            Restart();

            Assert.Equal(42, Persistency.PePlayer.Coins);
            Assert.Equal("smg_dmg_general_01", Persistency.Inventory.GetEquippedGear(EquipmentType.Primary).GetInstalledPerks()[0].Id);
        }

        [Fact]
        public void WriteSavesOnlyOnChangeAndBumpsTheGeneration()
        {
            long generation = State.GameState.Generation;

            // An action that changes nothing leaves the generation as it was.
            State.Write(() => { });
            Assert.Equal(generation, State.GameState.Generation);

            State.Write(() => Persistency.PePlayer.Tokens += 5);
            Assert.Equal(generation + 1, State.GameState.Generation);
            // The file holds the generation from before the bump, while memory is one ahead.
            Assert.StartsWith("{\"gen\":" + generation + ",", File.ReadAllText(SavedState));
        }

        [Fact]
        public void EveryComponentComesBackFromItsJson()
        {
            // This Write overload hands the state object to the action, so every component is
            // filled through it.
            State.Write(state =>
            {
                state.Cheater = true;
                state.UtcMinutesOffset = 60;
                state.PeCrafting.FromJson(new Dictionary<string, object> { { "crafting", new Dictionary<string, object> { { "id", "shotgun1_blueprint" } } } });
                state.PeBureauMissions.Slots.Add(new BureauSlot { BureauMissionDefinitionID = "b1", RewardID = "coins", RewardAmount = 7, DateDecryptionWillFinish = DateTimeExtension.FromEpoch(1000) });
                state.PeStoryMissions.CompletedStoryMissions.Add(new MissionID("north_america_a0_s1"));
                state.PeStoryMissions.SetScore(Definitions.Missions.GetByID("north_america_a0_s1"), 2, 900);
                state.PeStorySequences.SetSequenceSeen("step00_intro");
                state.PeUnlockCelebrations.SetCelebrationSeen("shop_enabled");
                state.PeTransactions.AddTransaction(new PETransaction { ID = "t1", Price = 1.99f, Currency = "USD", BundleID = "gems_small", CreatedAt = 5 });
                state.Inventory.Add(new Item("alloy1", 3));
            });
            string json = Json.Serialize(State.GameState.AsJson());

            var copy = new GameState((Dictionary<string, object>)Json.Deserialize(json));

            // Serializing the rebuilt state gives the same JSON, so nothing is lost or reordered
            // in the round trip.
            Assert.Equal(json, Json.Serialize(copy.AsJson()));
            Assert.True(copy.Cheater);
            Assert.Equal(7, copy.PeBureauMissions.Slots[0].RewardAmount);
            Assert.Equal(2, copy.PeStoryMissions.GetScore(Definitions.Missions.GetByID("north_america_a0_s1")).Medals);
            Assert.False(copy.PeStorySequences.NotYetSeen("step00_intro"));
            Assert.Equal(3, copy.Inventory.GetStackableAmount("alloy1"));
        }

        [Fact]
        public void ExportImportAndSnapshots()
        {
            State.SaveSnapshot("before");
            State.Write(() => Persistency.PePlayer.Coins = 1);
            // The change after the snapshot doesn't alter it, and loading it brings back the 500
            // coins.
            Assert.Equal(new[] { "before" }, State.ListSnapshots());

            State.LoadSnapshot("before");
            Assert.Equal(500, Persistency.PePlayer.Coins);

            string export = Path.Combine(_dataPath, "export.json");
            State.Write(() => Persistency.PePlayer.Coins = 7);
            State.ExportGameState(export);
            State.Write(() => Persistency.PePlayer.Coins = 8);
            // Importing replaces the current state with the exported one, so 8 coins go back to 7.
            State.ImportGameState(export);
            Assert.Equal(7, Persistency.PePlayer.Coins);

            State.DeleteSnapshot("before");
            Assert.Empty(State.ListSnapshots());
        }

        [Fact]
        public void InventoryStacksItemsKeepsLevelableCopiesAndEquipsGear()
        {
            Inventory inventory = Persistency.Inventory;

            inventory.Add(new Item("alloy1", 2));
            inventory.Add(new Item("alloy1", 3));
            // Removing more than is held removes nothing: the stack stays at 5.
            inventory.Remove("alloy1", 9);
            Assert.Equal(5, inventory.GetStackableAmount("alloy1"));
            inventory.Remove("alloy1", 5);
            // Removing the whole stack leaves the item not owned at all.
            Assert.False(inventory.OwnsItem("alloy1"));

            List<LevelableItem> armorPerks = inventory.Perks.FindAll(p => p.Id == "armor_health_01");
            // Levelable perks of one ID stay separate copies, each with its own UUID.
            Assert.Equal(2, armorPerks.Count);
            Assert.NotEqual(armorPerks[0].UUID, armorPerks[1].UUID);
            var saved = (List<Dictionary<string, object>>)inventory.AsJson()["perks"];
            // In the saved JSON the two copies share a single entry with an amount of 2.
            Assert.Equal(2, Convert.ToInt32(saved.Single(p => (string)p["id"] == "armor_health_01")["amount"]));

            var shotgun = (GearItem)Inventory.CreateItem("shotgun1", 1);
            inventory.Add(shotgun);
            inventory.EquipGear(shotgun);
            // Equipping the shotgun puts the submachine gun out of the primary slot.
            Assert.Same(shotgun, inventory.GetEquippedGear(EquipmentType.Primary));
            Assert.False(inventory.IsEquipped(inventory.Primaries.First(g => g.Id == "submachine1").UUID));

            inventory.Add(new FakePerkPackItem(2));
            // Adding a pack of 2 brings the count to 3.
            Assert.Equal(3, inventory.PerkPackCount);
        }

        [Fact]
        public void LoosePerksOfOneIdComeBackAtTheirLevelsAfterARestart()
        {
            AddPerk("armor_health_01", 1);
            AddPerk("armor_health_01", 2);
            // Levels are sorted so that the comparison ignores the order the perks come back in.
            Func<IEnumerable<int>> levels = () => Persistency.Inventory.Perks.Where(p => p.Id == "armor_health_01").Select(p => p.Level).OrderBy(l => l).ToList();
            IEnumerable<int> before = levels();
            Restart();
            // Both copies return at their own levels rather than merged into one.
            Assert.Equal(before, levels());
        }
    }
}
