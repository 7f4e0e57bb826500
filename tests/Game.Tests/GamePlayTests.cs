/*
 * Drives the game's mission, score, raid, tournament and bureau services the way a level reports
 * to them, without loading any scene. A mission is started, and LevelStarted and LevelFinished
 * bracket the round. Kill events and Scheduler updates stand in for play, and the tests then read
 * the persisted player, scores and mission progress. A PlayerXpMonitor is created up front so that
 * enemy deaths reach GamePlay.EnemyKilled.
 */
using System;
using System.Linq;
using API;
using PocketShooter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Levels played as the level code reports them, and the bureau, on a new player (30 energy, 500 coins, 20 gems).</summary>
    public class GamePlayTests : StartedGameTest
    {
        /// <summary>
        /// The first story mission, which a new player has selected.
        /// </summary>
        readonly MissionDefinition _first;

        public GamePlayTests()
        {
            _first = Definitions.Missions.GetByID("north_america_a0_s1");
            // The level's XP monitor hands each enemy death to GamePlay.EnemyKilled; the score hears it too.
            new GameObject("level").AddComponent<PlayerXpMonitor>();
        }

        /// <summary>
        /// Looked up on each use, because Restart clears the ServiceLocator and boots new services,
        /// so a kept reference would point at the old ones.
        /// </summary>
        static MissionService Missions => ServiceLocator.Get<MissionService>();
        static Scheduler Clock => ServiceLocator.Get<Scheduler>();
        static PEPlayer PlayerState => Persistency.PePlayer;

        [Fact]
        public void AWonStoryMissionIsCompletedScoredAndPaidAndStaysSoAfterARestart()
        {
            Play(_first, 3, RoundEndState.Won);

            // The same checks run before and after a restart, so each value must come from the
            // saved game and not only from memory.
            for (int run = 0; run < 2; run++)
            {
                // Starting the mission took 5 of the new player's 30 energy.
                Assert.Equal(25, PlayerState.Energy);
                // 3 × 10 coins, raised by the combo the third kill reached; 3 × 20 XP.
                Assert.Equal(500 + 33, PlayerState.Coins);
                Assert.Equal(60, PlayerState.Xp);
                // 3 kills × 100 points, raised to the first medal's 500: a win earns a medal.
                Assert.Equal("1:500", Persistency.PeStoryMissions.GetScore(_first).AsString());
                Assert.True(Missions.IsMissionComplete(_first));
                // Completing the first mission enables the next story mission.
                Assert.Equal("north_america_a0_s2", Missions.FirstEnabledMissionID.Value.ToString());
                Restart();
            }
        }

        [Fact]
        public void ALostLevelCompletesNothingAndPaysNoCoins()
        {
            // A lost round gives no medals.
            Assert.Equal(0, Play(_first, 3, RoundEndState.Lost));

            Assert.False(Missions.IsMissionComplete(_first));
            Assert.Equal(500, PlayerState.Coins);
            Assert.Equal(0, Persistency.PeStoryMissions.GetScore(_first).Medals);
        }

        [Fact]
        public void MedalsFollowTheScoreAndTheBestIsKept()
        {
            // 100 a kill, × 1.2, 1.5 and 2 from the 4th, 7th and 10th kill of a streak; medals at 500, 1000 and 1500.
            int[] medals = { Play(_first, 3, RoundEndState.Won), Play(_first, 13, RoundEndState.Won), Play(_first, 9, RoundEndState.Won) };

            // Traced: 3 kills give 300, raised to the first medal's 500, so 1 medal; 13 kills give
            // 300 + 3 × 120 + 3 × 150 + 4 × 200 = 1910, 3 medals; 9 kills give 300 + 360 + 450 =
            // 1110, 2 medals.
            Assert.Equal(new[] { 1, 3, 2 }, medals);
            // The saved score keeps the best round, 3 medals with 1910, even though the last round
            // scored less.
            Assert.Equal("3:1910", Persistency.PeStoryMissions.GetScore(_first).AsString());
        }

        [Fact]
        public void KillsInQuickSuccessionMakeACombo_ThatRaisesTheCoinReward()
        {
            // More than the 3 seconds of the combo deadline between kills: no streak, no bonus.
            Play(_first, 3, RoundEndState.Won, 4);
            // 3 × 10 coins, with no combo bonus.
            Assert.Equal(530, PlayerState.Coins);

            // The 6th kill reaches the second combo: 60 coins × 1.25.
            Play(_first, 6, RoundEndState.Won);
            Assert.Equal(530 + 75, PlayerState.Coins);
        }

        [Fact]
        public void AStoryMissionIsRefusedWithoutItsEnergy()
        {
            MissionDefinition second = Definitions.Missions.GetByID("north_america_a0_s2");
            State.Write(() => PlayerState.Energy = 4);

            // With 4 energy the second mission is refused: no energy is taken and the selection
            // stays on the first mission.
            Assert.False(GamePlay.StartStoryMission(second));
            Assert.Equal(4, PlayerState.Energy);
            Assert.Equal(_first.id, Missions.GetSelectedMission().id);

            State.Write(() => PlayerState.Energy = 5);
            Assert.True(GamePlay.StartStoryMission(second));
            // Five energy is exactly enough: it is spent down to 0 and the mission is selected.
            Assert.Equal(0, PlayerState.Energy);
            Assert.Equal(second.id, Missions.GetSelectedMission().id);
        }

        [Fact]
        public void ARaidGoesOnLevelByLevelAsOneMissionUntilItsCheckoutLevel()
        {
            var raids = ServiceLocator.Get<RaidPlayService>();
            var missionPlay = ServiceLocator.Get<MissionPlayService>();
            SMMissionPlayModel finished = null;
            missionPlay.MissionFinished += mission => finished = mission;
            // StartRaid returns the mission to select, and the raid model then tracks which level
            // and enemy level come next.
            Missions.SetSelectedMission(raids.StartRaid(Definitions.Missions.GetByID("north_america_a1_r1")));

            GamePlay.LevelStarted();
            SMMissionPlayModel raid = missionPlay.MissionPlayModel;
            Assert.Equal(4, raids.RaidPlayModel.CurrentEnemyLevel);
            Assert.False(raids.RaidPlayModel.IsCheckoutLevel);
            GamePlay.LevelFinished(RoundEndState.Won, 100f, 30);
            // Winning a raid level that isn't the checkout level doesn't finish the mission.
            Assert.Null(finished);

            // AdvanceRaidLevel moves one enemy level up, and the selected mission follows the
            // raid's current definition.
            GamePlay.AdvanceRaidLevel();
            Assert.Equal(5, raids.RaidPlayModel.CurrentEnemyLevel);
            Assert.True(raids.RaidPlayModel.IsCheckoutLevel);
            Assert.Same(raids.RaidPlayModel.MissionDefinition, Missions.GetSelectedMission());

            GamePlay.LevelStarted();
            // The second level goes on with the same mission play model instead of starting a new
            // one, and MissionFinished fires only once the checkout level is won.
            Assert.Same(raid, missionPlay.MissionPlayModel);
            GamePlay.LevelFinished(RoundEndState.Won, 100f, 30);
            Assert.Same(raid, finished);
        }

        [Fact]
        public void ATournamentMatchIsWonByWinningItsLevelFasterThanTheOpponent_AndTheRoundEarnsItsChest()
        {
            var tournament = ServiceLocator.Get<TournamentService>();
            MissionDefinition arena = Definitions.Missions.GetByID("north_america_a1_t1");
            // Each match selects the arena and sets a match against an opponent who took 60
            // seconds. It then lets the given seconds pass on the Scheduler and returns the
            // match's state.
            Func<double, RoundEndState, TournamentGameState> playMatch = (seconds, end) =>
            {
                Missions.SetSelectedMission(arena);
                tournament.CurrentMatch = new SMMatch { MissionID = arena.id, EnemyLevel = 3, OpponentTime = TimeSpan.FromSeconds(60) };
                GamePlay.LevelStarted();
                Clock.Update(seconds);
                GamePlay.LevelFinished(end, 100f, (int)seconds);
                return tournament.CurrentMatch.State;
            };

            // 50 s beats the opponent's 60; 70 s is slower and loses although the level was won;
            // 30 s with a lost level loses.
            Assert.Equal(TournamentGameState.Won, playMatch(50, RoundEndState.Won));
            Assert.Equal(TournamentGameState.Lost, playMatch(70, RoundEndState.Won));
            Assert.Equal(TournamentGameState.Lost, playMatch(30, RoundEndState.Lost));
            PETournament round = Persistency.PeTournamentState;
            Assert.Equal(new[] { true, false, false }, round.MatchesPlayed.Cast<bool>());
            // Only the won match's time is kept as the best for this arena and enemy level.
            Assert.Equal(TimeSpan.FromSeconds(50), round.GetBestTime(arena.id, 3).Value);

            playMatch(80, RoundEndState.Won);
            playMatch(80, RoundEndState.Won);
            // Five matches fill the round, which now waits to be collected.
            Assert.True(round.ShouldHaveBeenCollected);
            // One win at enemy level 3: the wooden chest, 150 coins.
            GamePlay.CollectTournamentLoot(true);
            // The matches had no kills and added no coins, so the total is the starting 500 plus
            // the chest's 150.
            Assert.Equal(650, PlayerState.Coins);
            Assert.False(round.ShouldHaveBeenCollected);
            // Collecting also resets the round's count of played matches.
            Assert.Equal(0, round.MatchesPlayedCount);
        }

        [Fact]
        public void TheBureauScreenFillsTheUnlockedSlotsThatShowOnceTheFirstIsDecrypted()
        {
            // The button is built inactive so its component gets its badge before it is enabled,
            // as a loaded scene would have it.
            var button = new GameObject("bureau button");
            button.SetActive(false);
            var badge = new GameObject("badge");
            button.AddComponent<UIUpdateVisibilityOnEnabledBureauMissions>().GameObject = badge;
            button.SetActive(true);

            var bureau = ServiceLocator.Get<IBureauMissionsService>();
            Assert.Equal(2, bureau.GetBureauSlots().Count);
            // Each slot's reward ID is one of the rewards its mission lists at hard difficulty.
            Assert.All(bureau.GetBureauSlots(), slot =>
                Assert.Contains(slot.RewardID, bureau.GetBureauMissionDefinition(slot, DifficultyModifier.hard).reward));
            Assert.False(badge.activeSelf);

            // After 30 minutes the first slot has decrypted and the badge shows.
            Clock.Update(30 * 60);
            Assert.Equal(1, bureau.DecryptedSlotsCount);
            Assert.True(badge.activeSelf);
        }

        [Fact]
        public void SlotsDecryptOneAfterAnother_AndGemsFinishTheOneDecryptingWhenThePlayerCanPay()
        {
            Bureau.InitializeSlots();
            var bureau = ServiceLocator.Get<BureauMissionsService>();
            // 30 minutes each at level 1, one gem per 100 seconds left.
            Assert.Equal(new[] { 1800, 3600 }, bureau.GetBureauSlots().Select(slot => slot.RemainingSeconds));
            // 1800 seconds left at one gem per 100 seconds costs 18 gems.
            Assert.Equal(18, bureau.SpeedupCosts().Amount);

            Clock.Update(900);
            // 900 seconds later, 900 / 100 = 9 gems.
            Assert.Equal(9, bureau.SpeedupCosts().Amount);
            Assert.True(Bureau.TrySpeedUpDecryption(bureau.SpeedupCosts()));
            // The 20 gems less 9 leave 11.
            Assert.Equal(11, PlayerState.Money);
            // Finishing the first slot early moved the queued second slot forward, from 2700
            // seconds left to 1800.
            Assert.Equal(new[] { 0, 1800 }, bureau.GetBureauSlots().Select(slot => slot.RemainingSeconds));

            // The second slot now costs 18 gems, more than the 11 held, so the speed-up is refused
            // and nothing changes.
            Assert.False(Bureau.TrySpeedUpDecryption(bureau.SpeedupCosts()));
            Assert.Equal(11, PlayerState.Money);
            Assert.Equal(1800, bureau.GetBureauSlots()[1].RemainingSeconds);

            // Level 2 unlocks a third slot, queued after the second for the 45 minutes of that level.
            State.Write(() => PlayerState.AddXp(100));
            // InitializeSlots runs again after the level-up so that the newly unlocked slot is
            // created.
            Bureau.InitializeSlots();
            Assert.Equal(1800 + 45 * 60, bureau.GetBureauSlots()[2].RemainingSeconds);
        }
    }
}
