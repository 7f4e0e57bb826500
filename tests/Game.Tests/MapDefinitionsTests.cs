/*
 * Checks the loaded map and player definitions. It tests that a continent and its areas link to
 * each other, that the areas can be walked forward, backward and by id with their story missions,
 * that mission ids compare by area, and that the player's XP curve maps XP to levels.
 */
using System.Linq;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    public class MapDefinitionsTests : DefinitionsTest
    {
        [Fact]
        public void AreasAreLinkedToTheirContinentAndMissions()
        {
            ContinentDefinition continent = Definitions.Continents.GetFirstContinent();
            AreaDefinition first = Definitions.Areas.GetFirstArea();

            Assert.Equal("north_america", continent.Continent);
            // The continent lists exactly these two areas, in this order.
            Assert.Equal(new[] { "north_america_a0", "north_america_a1" }, continent.Areas.Select(a => a.ID()));
            Assert.Same(continent, first.ContinentDefinition);
            Assert.Equal(new[] { "north_america_a0_s1", "north_america_a0_s2" }, first.StoryMissions.Select(m => m.ID()));
            Assert.Equal("s2", first.GetMissionByCode("s2").mission);
            // There is only one continent, so asking for the next one gives null.
            Assert.Null(Definitions.Continents.GetNextContinentOf(continent));
        }

        [Fact]
        public void TheMapIsWalkedAreaByArea()
        {
            AreaDefinition first = Definitions.Areas.GetFirstArea();
            AreaDefinition second = Definitions.Areas.GetNextAreaOf(first);

            Assert.Equal("north_america_a1", second.ID());
            Assert.Same(first, Definitions.Areas.GetPreviousAreaOf(second));
            Assert.Null(Definitions.Areas.GetNextAreaOf(second));
            Assert.Same(second, Definitions.Areas.GetByID(new AreaID("a1")));
            Assert.Same(second, Definitions.Areas.LastAvailable());
            // The first area alone holds two story missions (see the first test), and three are
            // counted up to the second area.
            Assert.Equal(3, Definitions.Areas.GetStoryMissionsUpTo(second.AreaID).Count);
            Assert.Single(Definitions.Areas.GetStoryMissionsUpTo(AreaID.FirstArea), m => m.ID() == "north_america_a0_s2");
        }

        [Fact]
        public void MissionIdsOrderByTheirArea()
        {
            // a1_s1 sorts after a0_s2 even though its own mission number is lower, so the area is
            // compared before the mission code.
            Assert.True(new MissionID("north_america_a1_s1").CompareTo(new MissionID("north_america_a0_s2")) > 0);
        }

        [Fact]
        public void ThePlayerLevelsUpAlongItsXpCurve()
        {
            XPDefinition curve = Definitions.Players.All[0].XPDefinition;

            Assert.Equal(1, curve.GetLevelForXp(0));
            // 260 XP is at least the 250 that level 3 needs (checked on the next line) and gives
            // level 3.
            Assert.Equal(3, curve.GetLevelForXp(260));
            Assert.Equal(250, curve.GetXpForLevel(3));
            Assert.Equal(2000, curve.MaxXP);
        }
    }
}
