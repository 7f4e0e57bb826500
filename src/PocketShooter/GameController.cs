using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The root object of the first scene: it boots the game, registers the services and keeps
    /// them running. It lives across level loads.
    /// </summary>
    public class GameController : MonoSingleton<GameController>
    {
        /// <summary>
        /// The setting that points the game at its backend (e.g. http://127.0.0.1:8082); without it
        /// the game keeps its state in the local store.
        /// </summary>
        const string BACKEND_HOST_VARIABLE = "BACKEND_HOST";

        Scheduler _scheduler;
        GameStateService _gameStateService;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            PSDebug.Log("GameController: boot");

            _scheduler = new Scheduler();
            ServiceLocator.Register(_scheduler);
            // Tracking is set up before the sign-in, whose tasks track the wakeup and network errors.
            var trackingService = new TrackingService();
            ServiceLocator.Register(trackingService);
            trackingService.Start();

            string backendHost = Environment.GetEnvironmentVariable(BACKEND_HOST_VARIABLE);
            if (string.IsNullOrEmpty(backendHost))
            {
                StartServices(null, null);
                return;
            }
            SignIn(backendHost);
        }

        /// <summary>
        /// Signs in on the backend: without a saved login a user is made first (Init, then Create,
        /// in the one context that carries the token), then Setup answers the user's state. The rest
        /// of the boot runs when the last task ends; after a failure it runs on the local store, but a
        /// saved login that the server does not know is dropped and a new user is made.
        /// </summary>
        void SignIn(string backendHost)
        {
            var connection = new BackendConnection(backendHost);
            ServiceLocator.Register(new BackendService(connection));
            bool savedLogin = BackendAuth.Exists();
            var tasks = new Queue<AbstractBackendTask>();
            if (!savedLogin)
            {
                tasks.Enqueue(new BackendInitTask());
                tasks.Enqueue(new BackendCreateTask());
            }
            tasks.Enqueue(new BackendSetupTask());

            var context = new TaskExecutionContext { Data = connection.NewContextDict() };
            context.OnSuccess = signIn =>
            {
                if (tasks.Count > 0)
                    TaskExecutor.Execute(tasks.Dequeue(), signIn);
                else
                    StartServices(connection, signIn);
            };
            context.OnError = e =>
            {
                HandleError(e);
                if (savedLogin && e is UserNotFoundException)
                {
                    BackendAuth.Reset();
                    SignIn(backendHost);
                }
                else
                    StartServices(null, null);
            };
            TaskExecutor.Execute(tasks.Dequeue(), context);
        }

        /// <summary>
        /// Loads the definitions with the backend's AB tests, makes the game state from the signed-in
        /// user's (or from the local store when signIn is null) and starts every service.
        /// </summary>
        void StartServices(BackendConnection connection, TaskExecutionContext signIn)
        {
            ABTests abTests = signIn == null ? null : signIn.Get<ABTests>(AbstractBackendTask.AB_TEST_KEY);
            Definitions.InitializeDefinitions(Paths.Combine(Application.dataPath, "Resources") + "/", abTests, "default", false);
            PSDebug.Log("GameController: definitions loaded: {0} continents, {1} areas, {2} missions",
                Definitions.Continents.All.Count, Definitions.Areas.All.Count, Definitions.Missions.All.Count);

            _gameStateService = signIn == null
                ? GameStateService.LocalGameStateService()
                : GameStateService.RemoteGameStateService(connection, signIn.Get<Dictionary<string, object>>(AbstractBackendTask.GAME_STATE_KEY));
            ServiceLocator.Register(_gameStateService);
            ServiceLocator.Register(new PlayerService());
            ServiceLocator.Register(new GearService());
            ServiceLocator.Register(new EnergyService());
            ServiceLocator.Register(new RandomNumberGeneratorService());
            var settingsService = new SettingsService();
            ServiceLocator.Register(settingsService);
            ServiceLocator.Register(new MissionService(Paths.Combine(Application.dataPath, "Resources")));
            ServiceLocator.Register(new ScoreService());
            ServiceLocator.Register(new RaidService());
            ServiceLocator.Register(new RaidPlayService());
            ServiceLocator.Register(new LevelPlayService());
            ServiceLocator.Register(new MissionPlayService());
            ServiceLocator.Register(new BureauMissionsService());
            ServiceLocator.Register(new ShopService());
            ServiceLocator.Register(new PerkPackService());
            ServiceLocator.Register(new CraftingService());
            ServiceLocator.Register(new UnlockService());
            ServiceLocator.Register(new StoryTellingService());
            var tournamentService = new TournamentService();
            if (signIn != null)
                tournamentService.Setup(signIn.Get<SMTournamentSetup>(BackendSetupTask.TOURNAMENT_SETUP_KEY), signIn.Get<bool>(BackendSetupTask.TOURNAMENT_MAINTENANCE_KEY));
            ServiceLocator.Register(tournamentService);
            var appStoreService = new AppStoreService(connection);
            ServiceLocator.Register(appStoreService);
            ServiceLocator.Register(new OfferService());
            ServiceLocator.Register(new PopupPriorityQueueService());

            ServiceLocator.Start();
            appStoreService.Setup();
            Audio.InitAudio();
            settingsService.LoadSettings();
            gameObject.AddComponent<AndroidBackButton>();
            gameObject.AddComponent<LevelStarter>();
            PSDebug.Log("GameController: services started");

            // The first screen: the first mission as soon as possible until it is done, else the menu.
            if (!ServiceLocator.Get<MissionService>().IsMissionComplete(MissionService.FirstMissionId))
                ScreenManager.StartFirstMissionASAP();
            else
                ScreenManager.LoadScene(Scenes.Metagame);
        }

        /// <summary>
        /// The MetaGameUI scene brings up its UI context; scenes are not shipped, so this stands in for it.
        /// The menu runs at normal speed, whatever the end screen of a level left the time scale at.
        /// </summary>
        void OnLevelWasLoaded(int level)
        {
            if (Application.loadedLevelName != Scenes.Metagame)
                return;
            Time.timeScale = 1f;
            UICanvasController.Init(new MetaContext());
        }

        void Update()
        {
            _scheduler.Update(Time.deltaTime);
        }

        void OnApplicationPause(bool paused)
        {
            ServiceLocator.Pause(paused);
            Audio.Pause(paused);
            if (paused)
                _gameStateService.TryFlush();
        }

        void OnApplicationQuit()
        {
            PSDebug.Log("GameController: quit");
        }

        /// <summary>
        /// The services are cleared when this object goes, which the engine does after the scene's
        /// other objects, since those may still reach the services as they are destroyed.
        /// </summary>
        void OnDestroy()
        {
            ServiceLocator.Clear();
        }

        public void HandleError(Exception e)
        {
            PSDebug.LogError("GameController: {0}", e);
        }

        /// <summary>
        /// The map view the menu should show next; no screen in the build reads it, so it is logged.
        /// </summary>
        public void RequestMapView(MapViewType view)
        {
            PSDebug.Log("GameController: map view {0} requested", view);
        }
    }
}
