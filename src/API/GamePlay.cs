using PocketShooter;

namespace API
{
    /// <summary>
    /// A level's life as the level code reports it: each change runs inside a GameStateService
    /// write. The level played is the mission the mission service has selected.
    /// </summary>
    public static class GamePlay
    {
        /// <summary>
        /// Spends the story mission's energy and selects the mission. Returns false and changes
        /// nothing when the player has too little energy.
        /// </summary>
        public static bool StartStoryMission(MissionDefinition mission)
        {
            return ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    PlayerService playerService = ServiceLocator.Get<PlayerService>();
                    Currency cost = Currency.Energy(Definitions.MedalSystem.GetByMedalSystemEnum(MedalSystemEnum.energy_story_cost).value);
                    if (!playerService.CanAfford(cost))
                    {
                        return false;
                    }

                    playerService.Charge(cost);

                    MissionService missionService = ServiceLocator.Get<MissionService>();
                    missionService.SelectArea(Definitions.Areas.GetByID(mission.AreaID));
                    missionService.SetSelectedMission(mission);
                    return true;
                }
            );
        }

        /// <summary>
        /// A new level model and score; the mission goes on if one is played (a raid's next level).
        /// A tournament level starts the current match.
        /// </summary>
        public static void LevelStarted()
        {
            ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    MissionDefinitionBase mission = ServiceLocator.Get<IMissionService>().GetSelectedMission();
                    ServiceLocator.Get<LevelPlayService>().StartLevel(mission);
                    ServiceLocator.Get<MissionPlayService>().StartMission();
                    ServiceLocator.Get<ScoreService>().Reset();

                    if (mission.IsTournamentMission)
                    {
                        ServiceLocator.Get<TournamentService>().StartMatch();
                    }

                    TrackingService.TrackFunnel(FunnelStepsConsts.GetMissionStarted(mission), FunnelTypeEnum.mission);
                }
            );
        }

        /// <summary>
        /// Counts the kill in the level and gives its XP to the player. The score counts it on its
        /// own, from the EnemyDeathEvent.
        /// </summary>
        public static void EnemyKilled(EnemyDeathEvent e)
        {
            ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    ServiceLocator.Get<LevelPlayService>().HandleEnemyDeath(e);
                    Persistency.PePlayer.AddXp(e.Xp);
                    ServiceLocator.Get<PlayerService>().Update();
                }
            );
        }

        /// <summary>
        /// Records the score. A win completes a story mission and pays the coins of the level's
        /// kills, raised by the mission's highest combo; a tournament level ends its match. The
        /// mission ends with the level, except after a won raid level before the checkout level.
        /// The score takes the player's health from the level itself.
        /// </summary>
        public static void LevelFinished(RoundEndState roundEndState, float health, int secondsPassed)
        {
            ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    LevelPlayService levelPlayService = ServiceLocator.Get<LevelPlayService>();
                    MissionPlayService missionPlayService = ServiceLocator.Get<MissionPlayService>();
                    MissionService missionService = ServiceLocator.Get<MissionService>();
                    SMLevelPlayModel level = levelPlayService.LevelPlayModel;
                    MissionDefinitionBase mission = level.MissionDefinition;
                    bool won = roundEndState.RoundWon();

                    ServiceLocator.Get<ScoreService>().LevelFinish(roundEndState, secondsPassed);

                    if (won && mission.IsStoryMission)
                    {
                        missionService.FinishMission((MissionDefinition)mission);
                    }

                    if (won)
                    {
                        missionService.AwardReward(new Item(Currency.ID_COINS, level.CoinsEarned),
                            missionPlayService.HighestComboCoinModifier);
                        TrackingService.TrackFunnel(FunnelStepsConsts.GetMissionFinished(mission), FunnelTypeEnum.mission);
                    }

                    if (mission.IsTournamentMission)
                    {
                        ServiceLocator.Get<TournamentService>().FinishMatch(won);
                    }

                    levelPlayService.FinishLevel(roundEndState);

                    bool raidGoesOn = won && mission.IsRaidMission
                        && !ServiceLocator.Get<RaidPlayService>().RaidPlayModel.IsCheckoutLevel;
                    if (!raidGoesOn)
                    {
                        missionPlayService.FinishMission();
                    }
                }
            );
        }

        /// <summary>
        /// Moves the raid to its next level and selects it, so that level is the one loaded next.
        /// </summary>
        public static void AdvanceRaidLevel()
        {
            ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    MissionDefinitionBase nextLevel = ServiceLocator.Get<RaidPlayService>().AdvanceRaidLevel();
                    ServiceLocator.Get<MissionService>().SetSelectedMission(nextLevel);
                }
            );
        }

        /// <summary>
        /// Places the loot of the tournament round played and marks it collected; with clearRound
        /// the round is cleared too.
        /// </summary>
        public static void CollectTournamentLoot(bool clearRound)
        {
            ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    ServiceLocator.Get<TournamentService>().CollectLoot(clearRound);
                }
            );
        }
    }
}
