/*
 * Runs one mission's objectives. Init reads the mission definition, attaches a checker component
 * for each goal it asks for, counts the goals that must complete, and subscribes to the checkers'
 * callbacks. A friendly spawn starts a one-second tick that feeds the timer goal. Completion or
 * failure then reports the result, stops every checker and this object's own coroutines, and leads
 * to the score screen or to the next raid level. Init must run once before anything else.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace PocketShooter
{
    public class ObjectivesHandler : MonoSingleton<ObjectivesHandler>, IDisposable
    {
        /// <summary>
        /// Tick interval in seconds; TickSecond checks each measured step against it.
        /// </summary>
        private const float TIME_TICK = 1f;

        /// <summary>
        /// Goals still to complete. Each required goal adds 1 and OnObjectiveComplete subtracts 1.
        /// Trackers, the timer, the health goal and DontDie never add to it.
        /// </summary>
        private int _objectivesRequired;
        private int _secondsPassed;
        private float _startTime;
        private Coroutine _tick;
        private HealthRemainingRewardTracker _healthRemainingRewardTracker;
        private readonly List<AbstractObjectiveCondition> _allCheckers = new List<AbstractObjectiveCondition>();
        /// <summary>
        /// Cleared by StopTimerTicking to end the TickSecond loop.
        /// </summary>
        private bool _mustKeepTicking = true;

        private MinimumLife _minimumLife;
        private DontDie _dontDie;

        public System.Action Completed = delegate { };

        public MissionDefinitionBase MissionDefinition { get; private set; }
        public FinishInTime FinishInTime { get; private set; }
        public DisableComputers DisableComputers { get; private set; }
        public KillAllEnemies KillAllEnemies { get; private set; }
        public KillXBosses KillXBosses { get; private set; }
        public KillCoinAndPointTracker KillCoinAndPointTracker { get; private set; }
        public ScientistMustLive ScientistMustLive { get; private set; }

        public bool ObjectivesAlreadyFailed { get; private set; }
        public bool IsCompleted { get; private set; }

        public bool IsDontDie
        {
            get { return _dontDie != null; }
        }

        /// <summary>
        /// The first two checks reject a second call. Call order matters: the timer goal is created
        /// before the bomb goal, whose callback reads FinishInTime. The scientist goal runs after
        /// the bomb goal, so when both apply the DisableComputers property holds the scientist's
        /// instance, while both instances stay in the checker list.
        /// </summary>
        public void Init(MissionDefinitionBase missionDefinition)
        {
            ServiceLocator.RegisterForCleanup(this);

            PSAssert.Validate(MissionDefinition == null, "already initialized");
            PSAssert.Validate(_allCheckers.Count == 0, "already initialized");
            PSAssert.IsNotNull(missionDefinition, "invalid mission definition");

            MissionDefinition = missionDefinition;

            API.GamePlay.LevelStarted();

            AddKillCoinAndPointsTracker();
            AddHealthRemainingBonus();
            AddKillEnemiesGoal();
            AddTimerGoals();
            AddUnarmBombGoal();
            AddScientistGoal();
            AddHealthGoal();
            AddKillXBossesGoal();
            AddDontDieGoal();

            EventMessenger.AddListener<FriendlySpawnedEvent>(OnFriendlySpawned);
            PSDebug.LogInfo("ObjectivesHandler.Init - # conditions: {0} {1} ", _allCheckers.Count, _objectivesRequired);

            if (MissionDefinition.IsRaidMission)
            {
                // A raid mission must end up with exactly two checkers and one required goal.
                PSAssert.Validate(_allCheckers.Count == 2 && _objectivesRequired == 1, "objectives do not fit for raid mission");
            }
        }

        /// <summary>
        /// Only a reward tracker; it is not a required goal.
        /// </summary>
        private void AddKillCoinAndPointsTracker()
        {
            if (MissionDefinition.track_kills)
            {
                KillCoinAndPointTracker = this.AddComponent<KillCoinAndPointTracker>();
                _allCheckers.Add(KillCoinAndPointTracker);
            }
        }

        private void AddHealthRemainingBonus()
        {
            if (MissionDefinition.HasCoinsPerHP)
            {
                _healthRemainingRewardTracker = this.AddComponent<HealthRemainingRewardTracker>();
                _healthRemainingRewardTracker.Init(MissionDefinition.coins_per_hp_left);
                _allCheckers.Add(_healthRemainingRewardTracker);
            }
        }

        private void AddKillEnemiesGoal()
        {
            if (MissionDefinition.IsKillAllEnemiesMission)
            {
                KillAllEnemies = this.AddComponent<KillAllEnemies>();
                KillAllEnemies.Init(MissionDefinition.require_only_spawner);
                KillAllEnemies.Completed += OnObjectiveComplete;
                _allCheckers.Add(KillAllEnemies);
                _objectivesRequired++;
            }
        }

        /// <summary>
        /// The timer adds no required goal; its only callback is a failure.
        /// </summary>
        private void AddTimerGoals()
        {
            if (MissionDefinition.IsTimerMission)
            {
                FinishInTime = this.AddComponent<FinishInTime>();
                FinishInTime.Init(MissionDefinition.goal_timer, true);
                FinishInTime.OnTimeIsUp += OnFail;
                _allCheckers.Add(FinishInTime);
            }
        }

        private void AddScientistGoal()
        {
            if (MissionDefinition.IsScientistMission)
            {
                ScientistMustLive = this.AddComponent<ScientistMustLive>();
                ScientistMustLive.OnFail += OnFail;
                ScientistMustLive.OnFinished += OnObjectiveComplete;
                _allCheckers.Add(ScientistMustLive);
                _objectivesRequired++;

                DisableComputers = this.AddComponent<DisableComputers>();
                DisableComputers.OnFinished += OnObjectiveComplete;
                // Each of the scientist's computers pays 10 coins.
                DisableComputers.Init(MissionDefinition.scientist_pcs, 10);
                _allCheckers.Add(DisableComputers);
                _objectivesRequired++;
            }
        }

        /// <summary>
        /// Timer missions also get a single-computer goal with no coins. Completing it counts as a
        /// goal and also freezes the clock.
        /// </summary>
        private void AddUnarmBombGoal()
        {
            if (MissionDefinition.IsTimerMission)
            {
                DisableComputers = this.AddComponent<DisableComputers>();
                DisableComputers.OnFinished += OnObjectiveComplete;
                DisableComputers.OnFinished += StopTimerTicking;
                DisableComputers.Init(1, 0);
                _allCheckers.Add(DisableComputers);
                _objectivesRequired++;
            }
        }

        /// <summary>
        /// The revive and give-up listeners are registered even when there is no health goal.
        /// </summary>
        private void AddHealthGoal()
        {
            if (MissionDefinition.goal_health > 0)
            {
                _minimumLife = this.AddComponent<MinimumLife>();
                _minimumLife.Init(MissionDefinition.goal_health);
                _minimumLife.OnFail += OnFail;
                _allCheckers.Add(_minimumLife);
            }

            EventMessenger.AddListener<RevivePopupShownEvent>(OnRevivePopupShown);
            EventMessenger.AddListener<PlayerRevived>(OnPlayerRevived);
            EventMessenger.AddListener<PlayerGaveUp>(OnPlayerGiveUp);
        }

        /// <summary>
        /// The loop ends only after its current wait. The seconds left are copied into the play
        /// model for the end screen.
        /// </summary>
        private void StopTimerTicking(AbstractObjectiveCondition checker)
        {
            _mustKeepTicking = false;
            ServiceLocator.Get<ILevelPlayService>().LevelPlayModel.TimeRemainingInSeconds = FinishInTime.SecondsLeft;
        }

        private void AddKillXBossesGoal()
        {
            if (MissionDefinition.IsBossMission)
            {
                KillXBosses = this.AddComponent<KillXBosses>();
                KillXBosses.Completed += OnKillBossesComplete;
                KillXBosses.Init(MissionDefinition.bosses);
                _allCheckers.Add(KillXBosses);
                _objectivesRequired++;
            }
        }


        /// <summary>
        /// Without revive, DontDie is attached. Dying sets the failure flag right away, so any
        /// completion that arrives between dying and death is ignored.
        /// </summary>
        private void AddDontDieGoal()
        {
            if (!MissionDefinition.ReviveEnabled)
            {
                _dontDie = this.AddComponent<DontDie>();
                _dontDie.OnFail += OnFail;
                _dontDie.OnDying += RegisterFailure;
                _allCheckers.Add(_dontDie);
            }
        }

        #region // revive needs timer ticking again after new player has spawned


        private void OnPlayerRevived(PlayerRevived e)
        {
            StartTimer();
        }

        /// <summary>
        /// This also stops TickSecond, which OnPlayerRevived restarts.
        /// </summary>
        private void OnRevivePopupShown(RevivePopupShownEvent e)
        {
            // revive popup is a coroutine, hack so we can stop it on revive
            StopAllCoroutines();
        }

        #endregion

        #region OnObjective Complete/ Fail


        /// <summary>
        /// Example: a scientist mission requires 2 goals, so the second completion reaches 0 and
        /// finishes the level. Only the exact value 0 triggers; further completions take the count
        /// below 0 without triggering again.
        /// </summary>
        private void OnObjectiveComplete(AbstractObjectiveCondition checker)
        {
            if (ObjectivesAlreadyFailed) return;
            _objectivesRequired--;
            PSDebug.Log("ObjectivesHandler.OnObjectiveComplete {0} {1}", checker, _objectivesRequired);

            if (_objectivesRequired == 0)
            {
                if (MissionDefinition.clear_on_complete)
                {
                    // send a despawn all event before we send the objectives complete event
                    EventMessenger.Dispatch(new DespawnAllEnemies());
                }

                OnComplete();
            }
        }

        /// <summary>
        /// Boss completion finishes the level directly and never decrements the required count. It
        /// also despawns enemies and deactivates every spawner first.
        /// </summary>
        private void OnKillBossesComplete(KillXBosses objective)
        {
            if (ObjectivesAlreadyFailed) return;

            EventMessenger.Dispatch(new DespawnAllEnemies());
            foreach (var spawner in GameObjectHelper.FindObjectsOfType<EnemySpawner>())
            {
                spawner.Deactivate();
            }

            Player player = GameplaySingletons.Get<FriendlyUnitTracker>().Player;
            PSAssert.IsNotNull(player, "player should exist");
            PSAssert.Validate(player.CurrentState.GetType() != typeof(PlayerDeadState), "player should be alive");
            player.Invulnerable = true;

            OnComplete();
        }

        private static void OnSurvivalFinished(AbstractObjectiveCondition checker)
        {
            EventMessenger.Dispatch(new SurvivalMissionSuccededEvent());
        }

        /// <summary>
        /// The player is made invulnerable before the win is reported. Completed is invoked while
        /// IsCompleted is still false. This method does not check the failure flag itself; the
        /// completion callbacks do that.
        /// </summary>
        private void OnComplete()
        {
            Player player = GameplaySingletons.Get<FriendlyUnitTracker>().Player;
            PSAssert.IsNotNull(player, "player should exist");
            PSAssert.Validate(player.CurrentState.GetType() != typeof(PlayerDeadState), "player should be alive");
            player.Invulnerable = true;

            API.GamePlay.LevelFinished(RoundEndState.Won, player.HealthData.CurrentHealth, _secondsPassed);

            StopCheckers();
            Completed();
            IsCompleted = true;
        }

        /// <summary>
        /// Reports the state carried by the event and loads the score with no delay.
        /// </summary>
        private void OnPlayerGiveUp(PlayerGaveUp e)
        {
            Player player = GameplaySingletons.Get<FriendlyUnitTracker>().Player;
            API.GamePlay.LevelFinished(e.State, player.HealthData.CurrentHealth, _secondsPassed);
            StartCoroutine(LoadScoreLevel(0f));
        }

        /// <summary>
        /// The failure flag is set first, so later completions are ignored. StopCheckers runs
        /// before ShowScore; run afterwards, it would cancel the score-loading coroutine.
        /// </summary>
        private void OnFail(AbstractObjectiveCondition checker)
        {
            RegisterFailure();

            Player player = GameplaySingletons.Get<FriendlyUnitTracker>().Player;
            API.GamePlay.LevelFinished(RoundEndState.Lost, player.HealthData.CurrentHealth, _secondsPassed);

            StopCheckers();
            if (checker is FinishInTime)
            {
                // FinishInTime exists only on timer missions, so this argument is true here.
                EventMessenger.Dispatch(new GameOverEvent(MissionDefinition.IsTimerMission));
                ShowScore(NukeEffect.GetTotalTimeEffect());
            }
            else
            {
                EventMessenger.Dispatch(new GameOverEvent(false));

                if (Time.timeScale <= 0.1f)
                {
                    // if the objective failed while we are in slow motion,
                    // the coroutine will get stuck forever, so that we show score delay,
                    // so that we show score immediately!
                    ShowScoreNow();
                }
                else
                {
                    ShowScore();
                }
            }
        }

        /// <summary>
        /// Public so that DontDie's OnDying can set it. Nothing here clears it again.
        /// </summary>
        public void RegisterFailure()
        {
            ObjectivesAlreadyFailed = true;
        }

        #endregion


        /// <summary>
        /// Scientist and ghost spawns are ignored. Every other friendly spawn, including a respawn,
        /// restarts the clock; in cheat mode it also completes the level at once.
        /// </summary>
        private void OnFriendlySpawned(FriendlySpawnedEvent e)
        {
            if (e.IsScientist || e.IsGhost) return;

            StartTimer();

            if (MissionDefinition.IsCheatMode)
            {
                OnComplete();
            }
        }


        #region IDisposable / Is Alive


        /// <summary>
        /// Disposes only when a live instance exists.
        /// </summary>
        public static void TryDispose()
        {
            if (MonoSingleton<ObjectivesHandler>.IsAlive)
            {
                Instance.Dispose();
            }
        }

        /// <summary>
        /// Cancels the cleanup registration made in Init, then destroys the whole GameObject along
        /// with its checkers.
        /// </summary>
        public void Dispose()
        {
            ServiceLocator.SuppressCleanup(this);

            Destroy(gameObject);
        }

        /// <summary>
        /// Removes the listeners added in Init and AddHealthGoal and stops all checkers.
        /// </summary>
        void OnDisable()
        {
            EventMessenger.RemoveListener<PlayerGaveUp>(OnPlayerGiveUp);
            EventMessenger.RemoveListener<PlayerRevived>(OnPlayerRevived);
            EventMessenger.RemoveListener<RevivePopupShownEvent>(OnRevivePopupShown);
            EventMessenger.RemoveListener<FriendlySpawnedEvent>(OnFriendlySpawned);
            StopCheckers();
        }

        /// <summary>
        /// Stops this object's own coroutines too: the tick and any pending score load.
        /// </summary>
        private void StopCheckers()
        {
            StopAllCoroutines();

            foreach (AbstractObjectiveCondition checker in _allCheckers)
            {
                checker.StopChecking();
            }
        }

        private void StartCheckers()
        {
            foreach (AbstractObjectiveCondition checker in _allCheckers)
            {
                checker.StartChecking();
            }
        }


        #endregion


        #region Time Tick


        /// <summary>
        /// Resetting _startTime makes the first step measure from now. Stopping the previous
        /// coroutine keeps a single tick running.
        /// </summary>
        private void StartTimer()
        {
            _startTime = Time.time;
            // One tick runs at a time: a revive while the clock runs must not add a second one.
            if (_tick != null)
            {
                StopCoroutine(_tick);
            }
            _tick = StartCoroutine(TickSecond());
        }

        /// <summary>
        /// Each loop waits, adds the whole seconds elapsed since the last step to _secondsPassed,
        /// and passes the total to the timer goal; 1.02 s elapsed adds 1. The flags are checked
        /// only before each wait, so clearing one still lets the pending step run.
        /// </summary>
        private IEnumerator TickSecond()
        {
            var wait = new WaitForSeconds(TIME_TICK);

            while (enabled && _mustKeepTicking)
            {
                yield return wait;

                float now = Time.time;
                int delta = Mathf.FloorToInt(now - _startTime);

                PSAssert.Validate(MathUtil.AlmostEqual(delta, TIME_TICK),
                    "should match TIME_TICK approximately " + delta + " != " + TIME_TICK);

                _secondsPassed += delta;
                _startTime = now;

                // Unity's object test: this is false unless the timer goal was created.
                if (FinishInTime)
                {
                    FinishInTime.TickTime(_secondsPassed);
                }
            }
        }


        #endregion


        public void ShowScore(float delayInSeconds = 1f)
        {
            StartCoroutine(LoadScoreLevel(delayInSeconds));
        }

        /// <summary>
        /// The delay is in scaled game time. Time is frozen before the score is shown.
        /// </summary>
        private IEnumerator LoadScoreLevel(float delay)
        {
            yield return new WaitForSeconds(delay);
            Time.timeScale = 0f;
            ShowScoreNow();
        }

        /// <summary>
        /// A won raid shows the checkout screen on its checkout level. Otherwise it disposes this
        /// handler and loads the next raid level. Every other outcome shows the end-game screen.
        /// </summary>
        private void ShowScoreNow()
        {
            var playModel = ServiceLocator.Get<ILevelPlayService>().LevelPlayModel;

            if (playModel.RoundEndState.RoundWon() && MissionDefinition.IsRaidMission)
            {
                var raidModel = ServiceLocator.Get<IRaidPlayService>().RaidPlayModel;
                if (raidModel.IsCheckoutLevel)
                {
                    UICanvasController.ShowElement(UIElement.RaidCheckoutScreen);
                }
                else
                {
                    Dispose();
                    API.GamePlay.AdvanceRaidLevel();
                    ScreenManager.LoadMissionLevelAsync(ServiceLocator.Get<IMissionService>().GetSelectedMission());
                }

                return;
            }

            ScreenManager.ShowEndGame(ServiceLocator.Get<IMissionService>().GetSelectedMission());
        }
    }
}
