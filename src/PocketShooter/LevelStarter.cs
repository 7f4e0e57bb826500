using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Starts each mission level that ScreenManager.LoadMissionLevelAsync loads; it lives on the
    /// start object, across the loads. While the level loads it fills the loading screen's bar,
    /// then lets the level in and runs it: the objectives first, so that kill-all counts every
    /// enemy the spawners plan, then the spawners with their rows of the level config, then the
    /// player at the level's start, whose FriendlySpawnedEvent starts the level's clock. The level's
    /// scene holds the ObjectivesHandler, the FriendlyUnitTracker, the spawners (each row names its
    /// spawner's UniqueIdentifier) and the object named PLAYER_START.
    /// </summary>
    public class LevelStarter : MonoBehaviour
    {
        public const string PLAYER_START = "PlayerStart";

        void OnEnable()
        {
            EventMessenger.AddListener<LevelLoadingEvent>(OnLevelLoading);
        }

        void OnDisable()
        {
            EventMessenger.RemoveListener<LevelLoadingEvent>(OnLevelLoading);
        }

        private void OnLevelLoading(LevelLoadingEvent e)
        {
            StartCoroutine(StartLevel(e.Operation));
        }

        private IEnumerator StartLevel(AsyncOperation operation)
        {
            // While the activation is held the load stops at WEIRD_UNITY_CONSTANT, the bar's end.
            while (operation.progress < ScreenManager.WEIRD_UNITY_CONSTANT)
            {
                ShowProgress(operation.progress / ScreenManager.WEIRD_UNITY_CONSTANT);
                yield return null;
            }
            ShowProgress(1f);
            operation.allowSceneActivation = true;
            yield return operation;

            // The end of the level played before froze the game.
            Time.timeScale = 1f;
            MissionDefinitionBase mission = ServiceLocator.Get<IMissionService>().GetSelectedMission();
            ObjectivesHandler objectivesHandler = ObjectivesHandler.Instance;
            PSAssert.IsNotNull(objectivesHandler, "level {0} holds no ObjectivesHandler", mission.level);
            if (objectivesHandler == null)
            {
                yield break;
            }

            objectivesHandler.Init(mission);
            InitSpawners(ServiceLocator.Get<IMissionService>().GetLevelConfig(mission, mission.level));
            SpawnPlayer();
        }

        private static void ShowProgress(float progress)
        {
            // The loading screen's scene may still be loading.
            UIGenericLoadingScreen loadingScreen = GameObjectHelper.FindObjectOfType<UIGenericLoadingScreen>();
            if (loadingScreen != null)
            {
                loadingScreen.Progress = progress;
            }
        }

        private static void InitSpawners(Dictionary<string, object> config)
        {
            foreach (EnemySpawner spawner in GameObjectHelper.FindObjectsOfType<EnemySpawner>())
            {
                Dictionary<string, object> row = FindRow(config, EnemySpawner.CLASS_NAME, spawner.ID());
                if (row != null)
                {
                    spawner.Init(row);
                }
            }

            foreach (PodSpawner spawner in GameObjectHelper.FindObjectsOfType<PodSpawner>())
            {
                Dictionary<string, object> row = FindRow(config, PodSpawner.CLASS_NAME, spawner.ID());
                if (row != null)
                {
                    spawner.Init(row);
                }
            }
        }

        /// <summary>
        /// The config lists the rows of each kind of level item under its class name; a level
        /// without a config (null) has none.
        /// </summary>
        private static Dictionary<string, object> FindRow(Dictionary<string, object> config, string className, string id)
        {
            object rows;
            if (config == null || !config.TryGetValue(className, out rows))
            {
                return null;
            }

            foreach (Dictionary<string, object> row in (List<object>)rows)
            {
                if ((string)row[LevelItemAbstract.KEY_ID] == id)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// The player's model is the equipped armor's; it carries the equipped weapons and moves
        /// between the player's waypoints as its definition says.
        /// </summary>
        private static void SpawnPlayer()
        {
            IGearService gearService = ServiceLocator.Get<IGearService>();
            ShopArmorDefinition armor = gearService.GetEquippedArmor().Stats;
            Transform start = GameObject.Find(PLAYER_START).transform;

            GameObject playerObject = GameObjectHelper.InstantiateResource(ResourcePaths.RESOURCES_PATH_MODELS_PLAYER + armor.Model(),
                                                                           start.position, start.rotation);
            Player player = playerObject.AddComponent<Player>();
            player.Init(armor, armor, null, Layers.PLAYER);
            InventoryData.Create(player, new[] { (IWeaponDefinition)gearService.GetEquippedPrimaryWeapon().Stats,
                                                 (IWeaponDefinition)gearService.GetEquippedSecondaryWeapon().Stats }, null);
            playerObject.AddComponent<Weapon>().Init(new List<GameObject>());
            MovementData.Create(player, Layers.WAYPOINT_PLAYER, Persistency.PePlayer.PlayerDefinition);

            GameplaySingletons.Get<FriendlyUnitTracker>().Player = player;
            EventMessenger.Dispatch(new FriendlySpawnedEvent(player));
        }
    }
}
