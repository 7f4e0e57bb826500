/*
 * Tests progress services on a fresh player: perk pack rolls and counts, feature unlocks by
 * mission and by player level, story sequences that have not been seen, and blueprint ownership.
 * Changes to saved state go through State.Write. The unlock test uses the Finish helper to
 * complete a mission.
 */
using System.Collections.Generic;
using System.Linq;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    /// <summary>Perk packs, unlocks, story sequences and blueprints on a new player, saved in a folder of its own.</summary>
    public class ProgressServicesTests : StartedGameTest
    {
        [Fact]
        public void APackGivesOnePerkPerEntryFromItsPerksOrRaritiesAtLevelsWithinItsRange()
        {
            var service = ServiceLocator.Get<IPerkPackService>();
            PerkPackDefinition pack = Definitions.PerkPacks.All[0];
            // 200 opens give enough rolls for every level in the pack's range to show up.
            var rolls = Enumerable.Range(0, 200).SelectMany(_ => service.OpenPerkPack()).ToList();

            // Each open gives one roll per entry of rarityOrPerk.
            Assert.Equal(200 * pack.rarityOrPerk.Length, rolls.Count);
            Assert.All(rolls, roll => Assert.Contains(roll.Item1.Rarity.ToString(), pack.rarityOrPerk));
            // The distinct levels must cover LevelMin to LevelMax with no gap and nothing outside.
            // For example, a range of 1 to 3 must give exactly 1, 2, 3.
            Assert.Equal(Enumerable.Range(pack.LevelMin, pack.LevelMax - pack.LevelMin + 1), rolls.Select(roll => roll.Item2).Distinct().OrderBy(l => l));

            PerkPackDefinition premium = Definitions.PerkPacks.GetByID("premium_perk_pack");
            // Across 20 opens, the premium pack always puts this perk first.
            Assert.All(Enumerable.Range(0, 20), _ => Assert.Equal("armor_health_01", service.OpenPerkPack(premium)[0].Item1.id));
        }

        [Fact]
        public void BuyingAddsToTheCountAndOpeningReportsTheCountTheCallerLeft()
        {
            var service = ServiceLocator.Get<IPerkPackService>();
            var reported = new List<int>();
            // Both events add the count they report to the same list, so the order of the values
            // shows the order of the events.
            service.PerkPackBought += reported.Add;
            service.PerkPackOpened += reported.Add;

            // Buying 2 reports 3, so the new player starts with one pack.
            State.Write(() => service.BuyPerkPack(2));
            State.Write(() =>
            {
                // The test lowers the count itself before opening. The open then reports 2, the
                // count the caller left, without taking one more.
                Persistency.Inventory.PerkPackCount--;
                service.OpenPerkPack();
            });

            Assert.Equal(new[] { 3, 2 }, reported);
            Assert.Equal(2, service.PerkPacksOwned);
        }

        [Fact]
        public void FeaturesUnlockByTheirMissionAndByPlayerLevel()
        {
            var unlocks = ServiceLocator.Get<UnlockService>();
            int updates = 0;
            // Counts UnlockUpdating events. Two are expected by the end, across the mission finish
            // and the level-up.
            unlocks.UnlockUpdating += () => updates++;
            Assert.False(unlocks.IsUnlocked(UnlockId.shop_enabled));
            Assert.False(unlocks.IsUnlocked(UnlockId.fusion_enabled));
            Assert.True(unlocks.IsUnlockedForPlayer(""));
            // A new player starts with two bureau slots.
            Assert.Equal(2, unlocks.GetAmountOfUnlockedBureauSlots());
            Assert.Empty(unlocks.UnlockDefinitionsForCelebrations);

            Finish("north_america_a0_s1");

            Assert.True(unlocks.IsUnlocked(UnlockId.shop_enabled));
            Assert.True(unlocks.IsUnlockedForPlayer("north_america_a0_s1"));
            Assert.False(unlocks.IsUnlockedForPlayer("north_america_a0_s2"));
            // After the finish, the unlock appears once as a celebration until it is marked seen.
            Assert.Equal(new[] { "shop_enabled" }, unlocks.UnlockDefinitionsForCelebrations.Select(u => u.id));
            State.Write(() => Persistency.PeUnlockCelebrations.SetCelebrationSeen("shop_enabled"));
            Assert.Empty(unlocks.UnlockDefinitionsForCelebrations);

            State.Write(() =>
            {
                // Adds the XP that level 3 needs, which on this curve is 250, so the player
                // reaches level 3. The PlayerService update then applies the new level.
                Persistency.PePlayer.AddXp(Persistency.PePlayer.PlayerDefinition.XPDefinition.GetXpForLevel(3));
                ServiceLocator.Get<PlayerService>().Update();
            });

            Assert.True(unlocks.IsUnlocked(UnlockId.fusion_enabled));
            // At level 3, level 4 is not yet unlocked, the player has four bureau slots, and the
            // next slot needs level 4.
            Assert.False(unlocks.IsUnlockedForPlayer(4));
            Assert.Equal(4, unlocks.GetAmountOfUnlockedBureauSlots());
            Assert.Equal(4, unlocks.GetRequiredPlayerLevelToUnlockNextBureauSlot());
            Assert.Equal(2, updates);
        }

        [Fact]
        public void AnUnseenSequenceIsSetUpAndMarkingItSeenSavesItAndSendsTheEvent()
        {
            var story = ServiceLocator.Get<StoryTellingService>();
            int seen = 0;
            // The listener is removed after the write so it does not count events from other
            // tests.
            EventDelegate<StorySequenceSeenEvent> listener = e => seen++;
            EventMessenger.AddListener(listener);

            // Returns true because the sequence has not been seen, and makes it the active
            // dialogue.
            Assert.True(story.SetupSequenceToShow("step00_intro"));
            Assert.Equal("step00_intro", story.ActiveDialogue.id);
            Assert.True(story.NeedToShowDialogueAfter(UIElement.Storytelling));

            State.Write(() => story.SetSequenceSeen(story.ActiveDialogue, false));
            EventMessenger.RemoveListener(listener);

            Assert.Equal(1, seen);
            Assert.False(Persistency.PeStorySequences.NotYetSeen("step00_intro"));
            Assert.False(story.NeedToShowDialogueAfter(UIElement.Storytelling));
            // Once the sequence is seen, setup refuses it and the active dialogue is cleared.
            Assert.False(story.SetupSequenceToShow("step00_intro"));
            Assert.Null(story.ActiveDialogue);
        }

        [Fact]
        public void ABlueprintInTheInventoryIsOwnedAndCountsForTheGearItCrafts()
        {
            var crafting = ServiceLocator.Get<ICraftingService>();
            BlueprintDefinition shotgun = Definitions.Items.Blueprints.GetByID("shotgun1_blueprint");
            Assert.False(crafting.PlayerHasBlueprint(shotgun));

            // Adding the blueprint item to the inventory is enough for it to count as owned.
            State.Write(() => Persistency.Inventory.Add(new Item("shotgun1_blueprint", 1)));

            Assert.True(crafting.PlayerHasBlueprint(shotgun));
            Assert.False(crafting.PlayerHasBlueprint(Definitions.Items.Blueprints.GetByID("rocket1_blueprint")));
            // Gear counts as covered when the player owns the blueprint that crafts it; the rocket
            // has no owned blueprint.
            Assert.True(crafting.PlayerHasBlueprintForGear(new SMWeapon(new GearItem("shotgun1"))));
            Assert.False(crafting.PlayerHasBlueprintForGear(new SMWeapon(new GearItem("rocket1"))));
        }
    }
}
