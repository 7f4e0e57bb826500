/*
 * Checks the gear service's rules for installing, auto-filling and fusing perks on the new
 * player's gear described below. Each test runs its actions inside one GameStateService.Write
 * through a helper and picks the first loose perk of an ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A new player: submachine1 (smg, 2 slots, level 1) holds smg_dmg_general_01 (1 point), rocket1
    /// (1 slot) and armor1 (2 slots) are empty; loose perks are two armor_health_01 (3 points) and
    /// rkt_reload_01 at level 0 (1 point).
    /// </summary>
    public class GearServiceTests : StartedGameTest
    {
        static void Write(Action<GearService> action)
        {
            State.Write(() => action(ServiceLocator.Get<GearService>()));
        }

        static SMPerk LoosePerk(GearService service, string id)
        {
            // Takes the first match, so with several copies of an ID the result depends on the
            // inventory's order.
            return service.FindPerksInInventory(GearCategory.all, true).First(perk => perk.ID == id);
        }

        [Fact]
        public void APerkInstallsOnlyIntoAFreeSlotOfItsCategoryWithinTheGearsInstallPoints()
        {
            Write(service =>
            {
                SMGear smg = service.GetEquippedPrimaryWeapon();
                SMGear rocket = service.GetEquippedSecondaryWeapon();
                PerkInstallMessage message;

                // Each refusal names its reason: a perk already in the gear, a perk of another
                // category, and one whose 3 points exceed what the armor allows.
                Assert.False(service.TryInstallPerk(smg, smg.InstalledPerks[0], out message));
                Assert.Equal(PerkInstallMessage.IsAlreadyAdded, message);
                Assert.False(service.TryInstallPerk(smg, LoosePerk(service, "rkt_reload_01"), out message));
                Assert.Equal(PerkInstallMessage.IsDifferentCategory, message);
                SMGear armor = service.GetEquippedArmor();
                Assert.False(service.TryInstallPerk(armor, LoosePerk(service, "armor_health_01"), out message));
                Assert.Equal(PerkInstallMessage.ExceedsInstallPoints, message);

                int changes = 0;
                // The handler is subscribed after the refusals, so the count shows that a
                // successful install raises PerksChanged once.
                service.PerksChanged += gear => changes++;
                Assert.True(service.TryInstallPerk(rocket, LoosePerk(service, "rkt_reload_01"), out message));
                Assert.Equal(PerkInstallMessage.CanAdd, message);
                Assert.Equal(1, changes);

                // The rocket's single slot is taken now, so even a 1-point perk is refused.
                Assert.False(service.TryInstallPerk(rocket, AddPerk("rkt_reload_01", 0), out message));
                Assert.Equal(PerkInstallMessage.AllSlotsAreOccupied, message);
                Assert.Single(rocket.InstalledPerks);
            });
        }

        [Fact]
        public void AutoFillInstallsOnlyTheLoosePerksThatStillFit()
        {
            Write(service =>
            {
                SMGear rocket = service.GetEquippedSecondaryWeapon();

                AddPerk("rkt_reload_01", 2);
                // The level 2 copy is left out, and only the 1-point perk goes in.
                service.AutoFillPerks(rocket);
                Assert.Equal(new[] { 1 }, rocket.InstalledPerks.Select(perk => perk.InstallPoints));
                // After that, nothing more fits the rocket.
                Assert.False(service.CanInstallAnyPerkInGear(rocket));
            });
        }

        [Fact]
        public void FusionAddsEachConsumedPerksNextLevelXpChargesItAsCoinsAndConsumesThePerks()
        {
            Write(service =>
            {
                SMPerk basePerk = LoosePerk(service, "rkt_reload_01");
                var consumed = new List<SMPerk> { AddPerk("rkt_reload_01", 0), AddPerk("rkt_reload_01", 0) };
                bool fused = false;
                service.FusionHappened += () => fused = true;

                // Two level-0 perks add 100 XP each, and the coin cost equals the XP gained: 200.
                Assert.Equal(Currency.Coins(200), service.GetFusionCost(basePerk, consumed));
                service.Fuse(basePerk, consumed);

                Assert.Equal(200, basePerk.XP);
                // 200 XP lifts the base perk to level 1.
                Assert.Equal(1, basePerk.Level);
                Assert.True(fused);
                // The consumed perks are gone, and only the base perk is left in the rocket
                // category.
                Assert.Equal(new[] { basePerk }, service.FindPerksInInventory(GearCategory.rkt));
            });
        }
    }
}
