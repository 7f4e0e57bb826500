using System;

namespace PocketShooter
{
    /// <summary>
    /// The level being played (SMLevelPlayModel): its kills, the coins they earn and the kill
    /// streak. A kill within ComboDeadlineInSecs of the one before keeps the streak going, and each
    /// KillsPerComboTier kills of a streak reach the next combo tier (the combos table).
    /// </summary>
    public class LevelPlayService : AbstractService, ILevelPlayService
    {
        private const int KILLS_PER_COMBO_TIER = 3;
        private const double COMBO_DEADLINE_IN_SECS = 3.0;

        private int _lastBurstID;
        private int _lastKillBurstID = ShotInfo.DEFAULT_BURST_ID;
        private ICancelable _streakDeadline;

        public event Action<SMLevelPlayModel> LevelFinished = delegate { };
        public event Action<ShotInfo> MultiKillAchieved = delegate { };
        public event Action<ComboInfo> OnComboEvent = delegate { };

        /// <summary>
        /// Null until the first level starts.
        /// </summary>
        public SMLevelPlayModel LevelPlayModel { get; private set; }

        public int KillsPerComboTier
        {
            get { return KILLS_PER_COMBO_TIER; }
        }

        public double ComboDeadlineInSecs
        {
            get { return COMBO_DEADLINE_IN_SECS; }
        }

        /// <summary>
        /// Each read gives a new id, so the hits of one burst of the player's weapon share it.
        /// </summary>
        public int NextUniqueBurstID
        {
            get { return ++_lastBurstID; }
        }

        protected override void DisposeManagedResources()
        {
            EndKillStreak();
            base.DisposeManagedResources();
        }

        public void StartLevel(MissionDefinitionBase missionDefinition)
        {
            EndKillStreak();
            LevelPlayModel = new SMLevelPlayModel(missionDefinition);
        }

        public void FinishLevel(RoundEndState roundEndState)
        {
            EndKillStreak();
            LevelPlayModel.RoundEndState = roundEndState;
            LevelFinished(LevelPlayModel);
        }

        /// <summary>
        /// The level keeps no damage per weapon: only kills count, in HandleEnemyDeath.
        /// </summary>
        public void EnemyTookWeaponDamage(string enemyID, EquipmentType equipmentType, float damage, float currentHealth)
        {
        }

        /// <summary>
        /// The player's death ends the kill streak and counts for the mission (GetTimesDied).
        /// </summary>
        public void PlayerWasKilledBy(string enemyID)
        {
            EndKillStreak();
            ServiceLocator.Get<IMissionPlayService>().MissionPlayModel.TimesDied++;
        }

        /// <summary>
        /// Counts the kill and its coins and adds it to the streak. Two kills of one burst of the
        /// player make a multi kill; a streak reaching a combo tier raises OnComboEvent and keeps
        /// the combo's coin_mod for the mission if it is the highest so far.
        /// </summary>
        public void HandleEnemyDeath(EnemyDeathEvent e)
        {
            SMLevelPlayModel level = LevelPlayModel;
            level.TotalEnemies++;
            level.CoinsEarned += e.EnemyDefinition.coin_per_kill;
            level.CurrentKillStreak++;

            if (e.KillInfo.BurstID != ShotInfo.DEFAULT_BURST_ID && e.KillInfo.BurstID == _lastKillBurstID)
            {
                MultiKillAchieved(e.KillInfo);
            }
            _lastKillBurstID = e.KillInfo.BurstID;

            ComboDefinition combo;
            if (level.CurrentKillStreak % KillsPerComboTier == 0
                && Definitions.Combos.ComboForKill(level.CurrentKillStreak).TryGetValue(out combo))
            {
                SMMissionPlayModel mission = ServiceLocator.Get<IMissionPlayService>().MissionPlayModel;
                mission.HighestComboCoinModifier = Math.Max(mission.HighestComboCoinModifier, combo.coin_mod);
                OnComboEvent(new ComboInfo());
            }

            if (_streakDeadline != null)
            {
                _streakDeadline.Dispose();
            }
            _streakDeadline = ServiceLocator.Get<IScheduler>().Schedule(EndKillStreak, TimeSpan.FromSeconds(ComboDeadlineInSecs));
        }

        private void EndKillStreak()
        {
            if (_streakDeadline != null)
            {
                _streakDeadline.Dispose();
                _streakDeadline = null;
            }

            if (LevelPlayModel != null)
            {
                LevelPlayModel.CurrentKillStreak = 0;
            }
        }
    }
}
