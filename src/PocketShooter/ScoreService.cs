/*
 * Builds a round's score from three float parts. Kill points are added on each spawner enemy
 * death; the health and time parts are set only when a won story mission ends. Start reads the
 * per-kill, per-health-percent and per-second values from the medal definitions and subscribes to
 * enemy death and end-of-level events. Reset clears the parts before a round. LevelFinish turns
 * the total into 0 to 3 medals and passes them, with the total, to story mission persistence.
 * After each scoring kill and on reaching the exit, OnScoreUpdated is raised with the rounded
 * total.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
    public class ScoreService : AbstractService
    {
        // -- constants
        private const float HEALTH_MULTIPLIER = 12.5f;
        private const float TIME_MULTIPLIER   = 35;

        private float _scoreKill;
        private float _scoreHealth;
        private float _scoreTime;

        private int _scorePerEnemyKill;
        private int _scorePerHealthPercentage;
        private int _scorePerRemainingSeconds;

        private Player _cachedPlayer;
        /// <summary>
        /// Looked up lazily and cached once found. While the tracker or its player is missing, it
        /// stays null and is looked up again on the next read.
        /// </summary>
        private Player _player
        {
            get
            {
                if ( _cachedPlayer == null ) {
                    var tracker = GameplaySingletons.Get<FriendlyUnitTracker>();
                    if ( tracker != null )
                        _cachedPlayer = tracker.Player;
                }
                return _cachedPlayer;
            }
        }

        /// <summary>
        /// Starts as an empty delegate, so it can be invoked without a null check.
        /// </summary>
        public Action<ScoreUpdateReason, int> OnScoreUpdated = delegate { };

        public int CurrentRoundMedalScore { get; private set; }

        public bool HadWonCurrentMissionBefore { get; private set; }

        /// <summary>
        /// Each part is rounded on its own and the total sums the rounded parts: 12.4, 7.6 and 0
        /// give 12 + 8 + 0 = 20.
        /// </summary>
        public int ScoreHealth { get { return Mathf.RoundToInt( _scoreHealth ); } }
        public int ScoreKill   { get { return Mathf.RoundToInt( _scoreKill ); } }
        public int ScoreTime   { get { return Mathf.RoundToInt( _scoreTime ); } }
        public int ScoreTotal  { get { return ScoreHealth + ScoreKill + ScoreTime; } }



        public override void Start()
        {
            EventMessenger.AddListener<EnemyDeathEvent>( OnEnemyDeath );
            EventMessenger.AddListener<PlayerReachedEndOfLevelEvent>( OnExitPointReached );

            // These per-unit values stay zero until Start runs, so scoring before that adds
            // nothing.
            _scorePerEnemyKill = Definitions.MedalSystem.GetByMedalSystemEnum( MedalSystemEnum.score_per_kill ).value;
            _scorePerHealthPercentage = Definitions.MedalSystem.GetByMedalSystemEnum( MedalSystemEnum.score_per_health_pp ).value;
            _scorePerRemainingSeconds = Definitions.MedalSystem.GetByMedalSystemEnum( MedalSystemEnum.score_per_second ).value;
        }

        protected override void DisposeManagedResources()
        {
            // Drops all subscribers, then removes the same listeners Start added.
            OnScoreUpdated = delegate { };
            EventMessenger.RemoveListener<EnemyDeathEvent>( OnEnemyDeath );
            EventMessenger.RemoveListener<PlayerReachedEndOfLevelEvent>( OnExitPointReached );
            base.DisposeManagedResources();
        }

        // -- resets
        public void Reset()
        {
            var mission = ServiceLocator.Get<IMissionService>().GetSelectedMission();
            // HighestMedalScoreIn returns 0 for non-story missions, so this is true only for a
            // story mission with at least one stored medal.
            HadWonCurrentMissionBefore = HighestMedalScoreIn( ( MissionDefinition ) mission )>0;
            _scoreKill   = 0;
            _scoreHealth = 0;
            _scoreTime   = 0;
            CurrentRoundMedalScore = 0;
        }

        public int GetTotalMedalsWon()
        {
            int medals = 0;
            // Sums the best stored medal count of every story mission in every area of every
            // continent.
            foreach ( var continent in Definitions.Continents.All ) {
                foreach ( var area in continent.Areas ) {
                    medals += MedalsWonInArea( area );
                }
            }
            return medals;
        }

        public int MedalsWonInArea( AreaDefinition area )
        {
            int medals = 0;
            foreach ( var mission in area.StoryMissions ) {
                medals += HighestMedalScoreIn( mission );
            }
            return medals;
        }

        public int HighestMedalScoreIn( MissionDefinition mission )
        {
            if ( !mission.IsStoryMission )
                return 0;

            return Persistency.PeStoryMissions.GetScore( mission ).Medals;
        }

        private static int CountMedalsWon( int score, MissionDefinition mission )
        {
            // Thresholds are tested from the highest down. With medal_1 100, medal_2 200 and
            // medal_3 300, a score of 250 gives 2.
            if ( score >= mission.medal_3 )
                return 3;
            if ( score >= mission.medal_2 )
                return 2;
            if ( score >= mission.medal_1 )
                return 1;

            return 0;
        }

        public void LevelFinish( RoundEndState roundEndState, int secondsPassed )
        {
            if ( roundEndState == RoundEndState.Won ) {
                var mission = ServiceLocator.Get<IMissionService>().GetSelectedMission();
                if ( mission.IsStoryMission ) {
                    var storyMission = ( MissionDefinition ) mission;

                    // Timer missions score the seconds left under goal_timer and no health; other
                    // missions score remaining health and no time. The kill part is kept in both
                    // cases.
                    if ( mission.IsTimerMission ) {
                        _scoreTime   = GetTimeScore( mission.goal_timer - secondsPassed );
                        _scoreHealth = 0;
                    }
                    else {
                        if ( _player == null ) {
                            PSDebug.LogWarning( "score: no player found" );
                            _scoreHealth = 0;
                        } else {
                            _scoreHealth = GetHealthScore( _player.HealthData.CurrentHealth );
                        }
                        _scoreTime = 0;
                    }

                    // Runs before medals are counted, so a won story mission always reaches
                    // medal_1 and earns at least one medal.
                    AssureNoWinWithoutStars( storyMission);
                    CurrentRoundMedalScore = CountMedalsWon( ScoreTotal, storyMission );
                    Persistency.PeStoryMissions.MergeScore( storyMission , CurrentRoundMedalScore, ScoreTotal );
                }
            }
            else {
                // A loss records no medals and leaves the score parts as they are. A won non-story
                // mission changes nothing here.
                CurrentRoundMedalScore = 0;
            }
        }

        private void AssureNoWinWithoutStars( MissionDefinition storyMission )
        {
            if ( ScoreTotal >= storyMission.medal_1 )
                return;
            PSDebug.LogWarning( "score: mission {0} won with 0 stars, score: {1}; minimum: {2}"
                                , storyMission.id, ScoreTotal, storyMission.medal_1 );
            // The shortfall goes into the kill part. For example, medal_1 100 with a total of 80
            // adds 20.
            _scoreKill += storyMission.medal_1 - ScoreTotal;
        }

        private float GetTimeScore( int remainingSeconds )
        {
            // Example: goal_timer 120 with 90 seconds passed at 5 per second gives 30 × 5 = 150.
            return remainingSeconds * _scorePerRemainingSeconds;
        }

        private void OnEnemyDeath( EnemyDeathEvent e )
        {
            // Only the kills of spawner enemies score points, not those a house spawns.
            if ( e.SourceType != Enemy.SourceTypes.Spawner )
                return;

            CalculateScores();

            PSDebug.Log(PSDebugCategory.profiler, PSDebugColor.lime, "score: total {0}", ScoreTotal);
            OnScoreUpdated( ScoreUpdateReason.enemy_kill, ScoreTotal );
        }

        private static ScoreUpdateReason EndOfLevelScoreUpdateReason 
        {
            get
            {
                var level = ServiceLocator.Get<ILevelPlayService>().LevelPlayModel;
                return level.MissionDefinition.IsTimerMission ? ScoreUpdateReason.exit_point_reached_time_multiplier
                                                                 : ScoreUpdateReason.exit_point_reached;
            }
        }

        private void OnExitPointReached( PlayerReachedEndOfLevelEvent e )
        {
            // Reports the current total only. The health and time parts are set in LevelFinish, so
            // they are part of this total only if LevelFinish has already run.
            OnScoreUpdated( EndOfLevelScoreUpdateReason, ScoreTotal );
        }

        private void CalculateScores()
        {
            var level = ServiceLocator.Get<ILevelPlayService>().LevelPlayModel;

            PSDebug.Log(PSDebugCategory.profiler, PSDebugColor.lime, "score: total {0}", level.TotalEnemies);

            var baseScorePerEnemyKill = _scorePerEnemyKill;
            var currentKillStreak = level.CurrentKillStreak;

            // The combo depends on the current kill streak. Without a matching combo the
            // multiplier stays 1. Example: 10 per kill with a 1.5 multiplier adds 15.
            var combo = Definitions.Combos.ComboForKill( currentKillStreak );
            var comboMultiplier = 1f;
            ComboDefinition comboDef;
            if ( combo.TryGetValue( out comboDef ) )
                comboMultiplier = comboDef.score_multiplier;

            _scoreKill += baseScorePerEnemyKill * comboMultiplier;

            PSDebug.Log(PSDebugCategory.profiler, PSDebugColor.lime, "score: successScorePerEnemy {0}, combo multiplayer {1}", 
                                                   baseScorePerEnemyKill, comboMultiplier);
        }

        private float GetHealthScore(float currentHealth)
        {
            float maxHealth = ServiceLocator.Get<IGearService>().GetEquippedArmor().Stats.Health;
            // Health is taken as a fraction of the equipped armor's health and scaled to percent.
            // For example, 75 of 100 at 2 per percent gives 150. Float division means a zero max
            // health yields infinity or NaN rather than an exception.
            float healthPercentage = currentHealth / maxHealth;
            float healthScore = _scorePerHealthPercentage * healthPercentage * 100;

            PSDebug.Log(PSDebugCategory.profiler, PSDebugColor.lime, "score: health {0}", healthScore);

            return healthScore;
        }
    }
}
