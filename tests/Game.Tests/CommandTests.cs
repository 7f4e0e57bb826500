/*
 * Drives the command layer against the persisted player state. Each test sets up funds or
 * inventory through State.Write or earlier commands, runs the commands under test, and then mostly
 * calls Restart before reading Persistency, so every check covers what was stored and not only
 * what is held in memory. The expected balances are traced from the starting 500 coins, 20 gems,
 * 10 tokens and 30 energy through each charge.
 */
using System.Collections.Generic;
using System.Linq;
using PocketShooter;
using Xunit;
using Shop = API.Shop;

namespace Game.Tests
{
    /// <summary>
    /// The command layer (src/API) as the screens call it after boot; each change is still there after a
    /// restart. A new player has 500 coins, 20 gems, 10 tokens and 30 energy.
    /// </summary>
    public class CommandTests : StartedGameTest
    {
        /// <summary>
        /// Looked up on every access, so a call made after Restart reaches whatever the locator
        /// holds at that point.
        /// </summary>
        static IGearService Gear { get { return ServiceLocator.Get<IGearService>(); } }

        [Fact]
        public void GearCommandsInstallRemoveFillFuseAndEquip()
        {
            SMGear smg = Gear.GetEquippedPrimaryWeapon();
            PerkInstallMessage message;
            // The single rocket perk in the inventory goes onto the secondary weapon.
            Assert.True(API.Gear.TryInstallPerk(Gear.GetEquippedSecondaryWeapon(), Gear.FindPerksInInventory(GearCategory.rkt).Single(), out message));
            // The primary starts with one perk installed. Removing it leaves none, AutoFillPerks
            // puts one back, and RemoveAllPerks clears it again.
            API.Gear.RemovePerkFromGear(smg, smg.InstalledPerks[0]);
            Assert.Empty(smg.InstalledPerks);
            API.Gear.AutoFillPerks(smg);
            Assert.Single(smg.InstalledPerks);
            API.Gear.RemoveAllPerks(smg);

            List<SMPerk> armorPerks = Gear.FindPerksInInventory(GearCategory.armor).ToList();
            // With one coin short of the fusion cost, the fuse fails and both armor perks stay in
            // the inventory.
            Currency cost = Gear.GetFusionCost(armorPerks[0], armorPerks.Skip(1).ToList());
            State.Write(() => Persistency.PePlayer.Coins = cost.Amount - 1);
            Assert.False(API.Gear.TryFuse(armorPerks[0], armorPerks.Skip(1).ToList()));
            Assert.Equal(2, Gear.FindPerksInInventory(GearCategory.armor).Count());
            // With exactly the cost, the fuse succeeds, leaving one level-2 armor perk and 0
            // coins.
            State.Write(() => Persistency.PePlayer.Coins = cost.Amount);
            Assert.True(API.Gear.TryFuse(armorPerks[0], armorPerks.Skip(1).ToList()));

            // submachine2 is added to the inventory directly in state and then equipped as the
            // primary.
            State.Write(() => Persistency.Inventory.Add(new GearItem("submachine2")));
            API.Gear.EquipGear("submachine2");
            Restart();

            Assert.Equal("rkt_reload_01", Gear.GetEquippedSecondaryWeapon().InstalledPerks.Single().ID);
            Assert.Empty(Gear.GetGear("submachine1").InstalledPerks);
            Assert.Equal(2, Gear.FindPerksInInventory(GearCategory.armor).Single().Level);
            Assert.Equal(0, Persistency.PePlayer.Coins);
            Assert.Equal("submachine2", Gear.GetEquippedPrimaryWeapon().ID);
        }

        [Fact]
        public void BuyAndEquipChecksUnlockOwnershipAndPriceBeforeItCharges()
        {
            var shop = ServiceLocator.Get<ShopService>();
            ShopItem heavySmg = shop.GetGearAsShopItem("submachine2");
            // A shotgun1 blueprint item, whose mission is not yet done, paired with submachine2's
            // gear.
            var lockedBlueprint = new ShopItem(Definitions.Items.Blueprints.GetByID("shotgun1_blueprint"), heavySmg.Gear, 2);
            State.Write(() => Persistency.PePlayer.Coins = 2100);
            // Locked and AlreadyOwned are returned before anything is charged.
            Assert.Equal(Shop.BuyAndEquipResult.Locked, Shop.BuyAndEquip(lockedBlueprint));
            Assert.Equal(Shop.BuyAndEquipResult.AlreadyOwned, Shop.BuyAndEquip(shop.GetGearAsShopItem("submachine1")));

            Assert.Equal(Shop.BuyAndEquipResult.Success, Shop.BuyAndEquip(heavySmg));
            Assert.Equal(Shop.BuyAndEquipResult.Success, Shop.BuyAndEquip(shop.GetAllItemsForSale().Single(item => item.ID == "submachine2_blueprint")));
            // Out of the 2100 coins, submachine2 and its blueprint took 2000, so 100 is not enough
            // for armor2.
            Assert.Equal(Shop.BuyAndEquipResult.CantAfford, Shop.BuyAndEquip(shop.GetGearAsShopItem("armor2")));
            // Equipping the bought primary stores the replaced submachine1 under the key "old".
            Assert.Equal("submachine1", Gear.GetStoredGearDefinition("old").ID());
            Restart();

            Assert.Equal(100, Persistency.PePlayer.Coins);
            Assert.Equal("submachine2", Gear.GetEquippedPrimaryWeapon().ID);
            Assert.True(Shop.OwnsBlueprint(Definitions.Items.Blueprints.GetByID("submachine2_blueprint")));
            Assert.False(Shop.OwnsGear(shop.GetGearAsShopItem("armor2").Gear));
        }

        [Fact]
        public void TheShopSellsABlueprintOnceItsShowMissionIsDone()
        {
            var shop = ServiceLocator.Get<ShopService>();
            // At the start, only the rocket1 and submachine2 blueprints are for sale.
            Assert.Equal(new[] { "rocket1_blueprint", "submachine2_blueprint" }, shop.GetAllItemsForSale().Select(item => item.ID).OrderBy(id => id));

            // Finishing the first mission adds the shotgun1 blueprint but not armor2.
            Finish("north_america_a0_s1");

            Assert.Contains("shotgun1_blueprint", shop.GetAllItemsForSale().Select(item => item.ID));
            Assert.DoesNotContain("armor2_blueprint", shop.GetAllItemsForSale().Select(item => item.ID));
        }

        [Fact]
        public void AShopWithoutBlueprintsOfAnEquipmentTypeListsNoneOfIt()
        {
            // Removes the armor blueprints from the shared definition list; the finally block puts
            // them back so later tests see the full list.
            List<BlueprintDefinition> all = Definitions.Items.Blueprints.All, armor = all.FindAll(b => b.Type == BlueprintDefinition.BlueprintType.armor);
            all.RemoveAll(armor.Contains);
            try
            {
                var shop = new ShopService();
                Assert.Empty(shop.GetBlueprintListForCategory(GearCategory.armor));
                // The all category holds the two blueprints that remain.
                Assert.Equal(2, shop.GetBlueprintListForCategory(GearCategory.all).Count);
            }
            finally { all.AddRange(armor); }
        }

        [Fact]
        public void AChargeTakesTheAmountOffWithoutAFailedAssertion()
        {
            // ErrorsDuring returns the text logged while the action runs, so an empty string means
            // nothing was logged. Paying 2 gems out of 20 leaves 18.
            Assert.Equal("", ErrorsDuring(() => Shop.BuySoftCurrencyForGems(Currency.Coins(100), Currency.Money(2))));
            Assert.Equal(18, Persistency.PePlayer.Money);
        }

        [Fact]
        public void GemsBuyCoinsEnergyAndPerkPacksThatOpenIntoPerks()
        {
            // 21 gems is more than the 20 held.
            Assert.Equal(Shop.BuyAndEquipResult.CantAfford, Shop.BuySoftCurrencyForGems(Currency.Coins(100), Currency.Money(21)));
            Assert.Equal(Shop.BuyAndEquipResult.Success, Shop.BuySoftCurrencyForGems(Currency.Coins(100), Currency.Money(2)));
            Assert.Equal(Shop.BuyAndEquipResult.Success, Shop.BuySoftCurrencyForGems(Currency.Energy(1), Currency.Money(1)));
            SMEnergyBundle tank = ServiceLocator.Get<EnergyService>().GetEnergyBundles().Single(bundle => bundle.NumEnergy == 10);
            Assert.Equal(Shop.BuyEnergyResult.Success, Shop.BuyEnergy(tank));
            // From 20 gems: 2 for coins and 1 for energy, then the tank; 13 fails and 12 succeeds,
            // and the balance ends at 0, so the tank took 5.
            Assert.False(Shop.BuyPerkPack(2, Currency.Money(13)));
            Assert.True(Shop.BuyPerkPack(2, Currency.Money(12)));
            // With 0 gems left, the tank can no longer be bought.
            Assert.Equal(Shop.BuyEnergyResult.CantAfford, Shop.BuyEnergy(tank));
            int perks = Persistency.Inventory.Perks.Count;

            // One pack opens into 3 perks, and opening all packs gives 9 in total. Coins end at
            // 500 + 100 = 600 and energy at 30 + 1 + 10 = 41.
            Assert.Equal(3, Shop.OpenPerkPack().Count);
            Shop.OpenAllPerkPacks();
            Restart();

            Assert.Equal(0, Persistency.PePlayer.Money);
            Assert.Equal(600, Persistency.PePlayer.Coins);
            Assert.Equal(41, Persistency.PePlayer.Energy);
            Assert.Equal(0, Persistency.Inventory.PerkPackCount);
            Assert.Equal(perks + 9, Persistency.Inventory.Perks.Count);
            Assert.Empty(Shop.OpenPerkPack());
        }

        [Fact]
        public void StorePurchasesOffTheDeviceEndUnpaidAndGrantNothing()
        {
            var answers = new List<AppStoreResponseState>();
            // With no device store, each purchase answers Canceled and grants nothing.
            Shop.BuyGemsBundle("gems_small", (state, bundle) => answers.Add(state));

            // Completing a0_s2 triggers the starter offer.
            Assert.Equal("starter_offer", Shop.CheckForOffer(IAPOfferTriggerType.MissionCompleted, "north_america_a0_s2").OfferID);
            SMAppstoreOffer offer = null;
            ServiceLocator.Get<OfferService>().GetCurrentOffer(current => offer = current, state => { });
            Shop.BuyOfferBundle(offer, (state, bundle) => answers.Add(state));
            // The unpaid offer is not active, and ReopenOffer makes it the current offer again,
            // which survives the restart.
            Assert.False(Persistency.PeOffers.IsOfferActive("starter_offer"));
            Shop.ReopenOffer(offer);
            Restart();

            Assert.Equal(new[] { AppStoreResponseState.Canceled, AppStoreResponseState.Canceled }, answers);
            Assert.Equal(20, Persistency.PePlayer.Money);
            Assert.False(Persistency.PeTransactions.HasTransactions());
            Assert.Equal("starter_offer", Shop.CheckForOffer(IAPOfferTriggerType.None, null).OfferID);
        }

        [Fact]
        public void SettingsStorySequencesAndTournamentMatchesAreKept()
        {
            Audio.ToggleMusic(false);
            // ToggleMusic(true) after SaveSettings does not survive the restart, because
            // BGMEnabled reads false afterwards.
            API.Settings.SaveSettings(true, false);
            API.Story.SetSequenceSeen(Definitions.StorySequences.GetByID("step00_intro"));
            Currency cost = ServiceLocator.Get<TournamentService>().Cost;
            State.Write(() => Persistency.PePlayer.Tokens = cost.Amount);
            // Tokens are set to exactly the tournament cost, so the first FindMatch spends them
            // all and the second fails.
            Assert.True(API.Tournament.FindMatch());
            Assert.False(API.Tournament.FindMatch());
            Audio.ToggleMusic(true);
            Restart();

            Assert.False(Audio.BGMEnabled);
            Assert.False(Persistency.PeStorySequences.NotYetSeen("step00_intro"));
            Assert.Equal(0, Persistency.PePlayer.Tokens);
        }
    }
}
