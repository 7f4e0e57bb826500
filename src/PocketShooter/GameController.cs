using System;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The root object of the first scene: it boots the game, registers the services and keeps
    /// them running. It lives across level loads.
    /// </summary>
    public class GameController : MonoSingleton<GameController>
    {
        Scheduler _scheduler;
        GameStateService _gameStateService;

        public MapViewType RequestedMapView { get; private set; }

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            PSDebug.Log("GameController: boot");

            Definitions.InitializeDefinitions(Paths.Combine(Application.dataPath, "Resources") + "/", null, "default", false);
            PSDebug.Log("GameController: definitions loaded: {0} continents, {1} areas, {2} missions",
                Definitions.Continents.All.Count, Definitions.Areas.All.Count, Definitions.Missions.All.Count);

            _scheduler = new Scheduler();
            ServiceLocator.Register(_scheduler);
            ServiceLocator.Register(new TrackingService());
            _gameStateService = GameStateService.LocalGameStateService();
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
            ServiceLocator.Register(new TournamentService());
            var appStoreService = new AppStoreService(null);
            ServiceLocator.Register(appStoreService);
            ServiceLocator.Register(new OfferService());

            ServiceLocator.Start();
            appStoreService.Setup();
            Audio.InitAudio();
            settingsService.LoadSettings();
            PSDebug.Log("GameController: services started");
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
            ServiceLocator.Clear();
        }

        public void HandleError(Exception e)
        {
            PSDebug.LogError("GameController: {0}", e);
        }

        /// <summary>
        /// The map view the menu shows next.
        /// </summary>
        public void RequestMapView(MapViewType view)
        {
            PSDebug.Log("GameController: map view {0} requested", view);
            RequestedMapView = view;
        }
    }
}
