/*
 * Checks the shipped definition tables through their lookups. An item ID resolves to its kind of
 * definition. An enemy's ID and level pick the rows of its model, weapons and armor. A material
 * leads through the raid tables to the missions and level pools that drop it. The DefinitionsTest
 * base loads the tables before each test.
 */
using System.Collections.Generic;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    public class EnemyAndItemDefinitionsTests : DefinitionsTest
    {
        [Fact]
        public void AnyKindOfItemIsFoundByItsId()
        {
            Items items = Definitions.Items;

            Assert.IsType<CurrencyDefinition>(items.GetItemDefinition("coins"));
            Assert.Equal("Alloy", items.GetItemDefinition("alloy1").ItemName());
            Assert.IsType<BlueprintDefinition>(items.GetItemDefinition("shotgun1_blueprint"));
            Assert.IsType<ShopWeaponDefinition>(items.GetItemDefinition("shotgun1"));
            Assert.IsType<ShopArmorDefinition>(items.GetItemDefinition("armor2"));
            Assert.IsType<PerkDefinition>(items.GetItemDefinition("smg_dmg_general_01"));
            // An unknown ID gives null rather than throwing.
            Assert.Null(items.GetItemDefinition("no_such_item"));
        }

        [Fact]
        public void AnEnemyGrowsStrongerWithItsLevel()
        {
            EnemyDefinition grunt = Definitions.Enemies.GetByIDAndLevel("grunt", 3);
            EnemyDefinition elite = Definitions.Enemies.GetByIDAndLevel("grunt", 5);

            // The same enemy ID gives a different model row at level 5 than at level 3, so each
            // lookup passes the level along with the name the enemy row points to.
            Assert.Equal("grunt", Definitions.EnemiesModels.Get(grunt.model, 3).model);
            Assert.Equal("grunt_elite", Definitions.EnemiesModels.Get(elite.model, 5).model);

            Assert.Equal(10f, Definitions.EnemiesWeapons.Get(grunt.weapon, 3).Damage);
            Assert.Equal(14f, Definitions.EnemiesWeapons.Get(elite.weapon, 5).Damage);
            Assert.Equal(0f, Definitions.EnemiesWeapons.Get(elite.weapon_melee, 5).Damage);

            EnemyArmorDefinition armor = Definitions.EnemiesArmors.Get(grunt.armor, 3);
            EnemyArmorDefinition eliteArmor = Definitions.EnemiesArmors.Get(elite.armor, 5);
            // Reductions are fractions and are compared to 4 decimal places, since float math may
            // not land on 0.15 exactly.
            Assert.Equal(0.15f, armor.Reduction(), 4);
            Assert.Equal(0.25f, eliteArmor.Reduction(), 4);
            Assert.False(armor.ShieldExists());
            Assert.Equal(40f, eliteArmor.ShieldMax());
        }

        [Fact]
        public void AMaterialLeadsToTheRaidsThatDropIt()
        {
            List<string> raids;

            // GetRaidsForMaterial returns a value that may be empty; TryGetValue fills raids only
            // when some raid drops the material, and coins are in none.
            Assert.True(Definitions.MaterialsPerRaid.GetRaidsForMaterial("circuit1").TryGetValue(out raids));
            Assert.Equal(new[] { "north_america_a1_r1" }, raids);
            Assert.False(Definitions.MaterialsPerRaid.GetRaidsForMaterial("coins").HasValue);

            Assert.True(Definitions.Missions.GetByID(raids[0]).IsRaidMission);
            // The raid's ID appears on two rows of the raids table.
            Assert.Equal(2, Definitions.Raid.Raids.All.FindAll(r => r.ID() == raids[0]).Count);
            Assert.All(Definitions.Raid.RaidTemplatePools.All.FindAll(p => p.ItemName() == "droid_yard"),
                p => Assert.StartsWith("level_raid_yard_", p.Level));
        }
    }
}
