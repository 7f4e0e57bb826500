/*
 * Plays levels through real scene loading. ScreenManager loads a mission's level, EnterLevel
 * builds the objects that scene would hold, and EngineLoop frames let the game's own code spawn
 * enemies, track objectives and finish the round. Other tests build single components alone,
 * inactive first when fields must be set before they wake, and feed them events to check
 * objectives, spawners, drops and notices. The constructor registers player and enemy prefabs
 * through CombatTests helpers. StartLevelModel gives the tests that build no scene a started
 * mission and level model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PocketShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Levels played from their start: ScreenManager loads the mission's level, the test builds what its scene holds once
    /// it is in (the UI controller, the objectives handler, the friendly tracker, the drop spawner, the XP monitor, the
    /// player's start, the exit and the spawners the level config names), and the game's own code does the rest.
    /// </summary>
    public class LevelTests : StartedGameTest
    {
        static readonly MissionDefinition First = Definitions.Missions.GetByID("north_america_a0_s1");

        public LevelTests()
        {
            // Prefabs for the player and both grunt models, so the level start and the spawners
            // can instantiate them.
            CombatTests.Prefab("Characters/Players/armor1", p => { CombatTests.Model(p); p.AddComponent<PlayerControllerGeneric>(); });
            foreach (string model in new[] { "grunt", "grunt_elite" })
                CombatTests.Prefab("Characters/Enemies/" + model, p => { CombatTests.Model(p); p.AddComponent<SmallEnemyController>(); });
            RunFor(0.2f); // the menu and the first mission's intro are up
        }

        static MissionService Missions => ServiceLocator.Get<MissionService>();
        static SMLevelPlayModel Level => ServiceLocator.Get<LevelPlayService>().LevelPlayModel;
        static ObjectivesHandler Objectives => ObjectivesHandler.Instance;
        static Player Player => GameplaySingletons.Get<FriendlyUnitTracker>().Player;
        /// <summary>
        /// Finds every Enemy object in the scene, with dead ones still counted, so the count grows
        /// with each spawn.
        /// </summary>
        static List<Enemy> Enemies => UnityEngine.Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().ToList();

        /// <summary>Once the level is in, builds its scene with the spawners at their places; the next frame starts it.</summary>
        static void EnterLevel(string level, params (string id, float z)[] spawners)
        {
            // The level loads over several frames, so up to 10 frames run until it is the loaded
            // scene.
            for (int i = 0; i < 10 && Application.loadedLevelName != level; i++) EngineLoop.Step();
            Assert.Equal(level, Application.loadedLevelName);
            new GameObject("Main Camera").AddComponent<Camera>();
            new GameObject("UICanvasController").AddComponent<UICanvasController>();
            new GameObject("ObjectivesHandler").AddComponent<ObjectivesHandler>();
            var scene = new GameObject("Level");
            foreach (Type part in new[] { typeof(FriendlyUnitTracker), typeof(DropPackSpawner), typeof(PlayerXpMonitor) }) scene.AddComponent(part);
            new GameObject(LevelStarter.PLAYER_START);
            // The exit stands 30 m ahead, and its trigger collider and waypoint give the
            // move-to-exit a place to walk to.
            var exit = new GameObject("Exit") { transform = { position = new Vector3(0f, 0f, 30f) } };
            exit.AddComponent<SphereCollider>().isTrigger = true;
            exit.AddComponent<ExitPoint>().Waypoint = new GameObject("exit waypoint") { transform = { position = exit.transform.position } };
            // Each spawner stands on the z axis at its given distance from the player's start at
            // the origin.
            foreach (var spawner in spawners) Spawner(spawner.id, new Vector3(0f, 0f, spawner.z));
            // The first step starts the level on the scene just built.
            EngineLoop.Step();
            EngineLoop.Step(); // the player's first frame
        }

        static EnemySpawner Spawner(string id, Vector3 position)
        {
            var go = new GameObject(id) { transform = { position = position } };
            go.AddComponent<UniqueIdentifier>().Id = id;
            return go.AddComponent<EnemySpawner>();
        }

        /// <summary>Kills the enemies the level spawned, and the cheat panel's move-to-exit walks the player into the open
        /// exit; then the frames run until the next scene comes in.</summary>
        static void WinLevel(int enemies)
        {
            // 1.5 s lets the spawners place their enemies before they are counted.
            RunFor(1.5f);
            Assert.Equal(enemies, Enemies.Count);
            // Every enemy is killed at once, which has to complete the objectives.
            foreach (Enemy enemy in Enemies) enemy.HealthData.Die(ShotInfo.GetDefault());
            Assert.True(Objectives.IsCompleted);
            CheatPanel().OnTryMoveToLevelExit();
            string level = Application.loadedLevelName;
            // Stops as soon as the scene changes, after at most 300 frames.
            for (int i = 0; i < 300 && Application.loadedLevelName == level; i++) EngineLoop.Step(); // 30 m at 5 m/s
        }

        static void StartLevelModel()
        {
            // Selects the mission and starts its level model without loading its scene.
            API.GamePlay.StartStoryMission(First);
            API.GamePlay.LevelStarted();
        }

        static void Send(params GameEvent[] events) => Array.ForEach(events, EventMessenger.Dispatch);

        static T Add<T>(GameObject go, Action<T> setUp) where T : Component
        {
            var component = go.AddComponent<T>();
            setUp(component);
            return component;
        }

        /// <summary>
        /// A bare player with health and movement, set as the tracker's player so that spawners and
        /// drops can find it.
        /// </summary>
        static Player LonePlayer()
        {
            var go = new GameObject("Player");
            go.AddComponent<HealthData>();
            go.AddComponent<MovementData>();
            return new GameObject("Level").AddComponent<FriendlyUnitTracker>().Player = go.AddComponent<Player>();
        }

        /// <summary>
        /// Parses a one-row enemy table of id, is_boss and drop_bundle, given tab-separated.
        /// </summary>
        static EnemyDefinition EnemyDef(string idBossAndBundle) =>
            ((List<EnemyDefinition>)new DefinitionParser<EnemyDefinition>().Parse("id\tis_boss\tdrop_bundle\n" + idBossAndBundle + "\n"))[0];

        /// <summary>
        /// A death with 0 XP and the grunt's level 1 armor, hit at the given point.
        /// </summary>
        static EnemyDeathEvent Death(Enemy.SourceTypes source, EnemyDefinition enemy, Vector3 at = default(Vector3)) =>
            new EnemyDeathEvent("e", enemy, Definitions.EnemiesArmors.Get("grunt_armor", 1), source, 0, new ShotInfo { HitLocation = at });

        [Fact]
        public void TheFirstMissionStartsSpawnsItsEnemies_AndIsWonAtTheExitWithItsMedalAndCoins()
        {
            // The loading screen is built inactive so its bar is set before it wakes.
            var loading = new GameObject(Scenes.Loading);
            loading.SetActive(false);
            var screen = loading.AddComponent<UIGenericLoadingScreen>();
            screen.LoadingBar = new GameObject("bar").AddComponent<Image>();
            loading.SetActive(true); // the Loading scene's root, with its bar

            EventMessenger.Dispatch(new StorySequenceSeenEvent()); // the intro seen, ScreenManager starts the first mission
            // Progress is at 0 when the mission's loading begins.
            Assert.Equal(0f, screen.Progress);
            EnterLevel(First.level, ("spawner_1", 10f), ("spawner_2", 40f), ("spawner_3", 20f));

            Assert.Equal(1f, screen.Progress); // full once the level was read in, before it was let in
            Assert.Equal(25, Persistency.PePlayer.Energy);
            Assert.Same(Missions.GetSelectedMission(), Level.MissionDefinition);
            Assert.Equal(3, Objectives.KillAllEnemies.Total); // the three spawners' planned enemies
            Assert.Equal(100f, Player.HealthData.MaxHealth); // the equipped field armor's
            RunFor(1.5f);
            // Coins are summed before the kills, from the enemies actually spawned.
            int coins = Enemies.Sum(e => e.EnemyDefinition.coin_per_kill);
            WinLevel(3); // spawner_2 is out of range but in spawner_1's group

            Assert.Equal(RoundEndState.Won, Level.RoundEndState);
            Assert.Equal(coins, Level.CoinsEarned);
            // Checked as a lower bound, so coins earned other than by kills don't break the check.
            Assert.True(Persistency.PePlayer.Coins >= 500 + coins);
            Assert.True(Missions.IsMissionComplete(First));
            // 3 kills × 100 points, and 10 a percent of the player's health left, all of it.
            Assert.Equal("2:1300", Persistency.PeStoryMissions.GetScore(First).AsString());
            Assert.Equal(Scenes.EndGame, Application.loadedLevelName);
        }

        [Fact]
        public void APodSpawnerLoadsItsSavedRotationAndCaptureTimeOnADeviceWithACommaDecimalSeparator()
        {
            StartLevelModel();
            // The pod is turned 90° about y so that its saved rotation isn't the identity.
            var pod = new GameObject("pod") { transform = { rotation = Quaternion.Euler(0f, 90f, 0f) } };
            pod.AddComponent<UniqueIdentifier>().Id = "pod";
            var spawner = pod.AddComponent<PodSpawner>();
            spawner.PodPrefab = "ComputerNPC";
            spawner.CaptureTime = 2.5f;
            // Serialize writes the spawner's row as the level data would hold it.
            Dictionary<string, object> row = spawner.Serialize();

            // Init reads the row back while the current culture writes decimals with a comma, and
            // the numbers must come back the same.
            OnACommaLocale(() => Assert.True(spawner.Init(row)));
            Assert.Equal(2.5f, spawner.CaptureTime);
            // The rotation must match within 1 degree.
            Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0f, 90f, 0f), pod.transform.rotation), 1);
        }

        [Fact]
        public void APlayerWhoDiesInALevelWithoutReviveLosesIt()
        {
            MissionDefinition arena = Definitions.Missions.GetByID("north_america_a1_t1");
            var tournament = ServiceLocator.Get<TournamentService>();
            Missions.SetSelectedMission(arena);
            tournament.CurrentMatch = new SMMatch { MissionID = arena.id, EnemyLevel = 3, OpponentTime = TimeSpan.FromSeconds(60) };
            ScreenManager.LoadMissionLevelAsync(arena);
            EnterLevel(arena.level);
            UIIngameCheat cheat = CheatPanel();
            // The cheat panel's info text names the running mission.
            Assert.StartsWith("mission: north_america_a1_t1", cheat.Info.text);

            // OnDie kills the player, and with no revive in this level the objectives fail at
            // once.
            cheat.OnDie();
            Assert.True(Objectives.ObjectivesAlreadyFailed);
            // 1.2 s gives the loss time to go through and bring in the tournament's end scene.
            RunFor(1.2f);

            Assert.Equal(RoundEndState.Lost, Level.RoundEndState);
            Assert.Equal(TournamentGameState.Lost, tournament.CurrentMatch.State);
            Assert.Equal(Scenes.TournamentEndGame, Application.loadedLevelName);
        }

        [Fact]
        public void AWonRaidLevelLoadsTheRaidsNextLevel_AndTheLastOneChecksOut()
        {
            var raids = ServiceLocator.Get<RaidPlayService>();
            Missions.SetSelectedMission(raids.StartRaid(Definitions.Missions.GetByID("north_america_a1_r1")));
            ScreenManager.LoadMissionLevelAsync(Missions.GetSelectedMission());
            EnterLevel(raids.RaidPlayModel.MissionDefinition.level, ("encounter_0", 10f), ("encounter_1", 15f));
            // Winning the first raid level loads the raid's next level instead of an end screen.
            WinLevel(2);

            Assert.True(raids.RaidPlayModel.IsCheckoutLevel);
            EnterLevel(raids.RaidPlayModel.MissionDefinition.level, ("encounter_0", 10f), ("encounter_1", 15f));
            // Time runs at normal speed in the new level.
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(5, raids.RaidPlayModel.CurrentEnemyLevel);
            var shown = new List<UIElement>();
            // Records every UI element shown, so the checkout screen can be found after the last
            // level.
            UICanvasController.Instance.OnElementShown += shown.Add;
            WinLevel(2);

            Assert.Contains(UIElement.RaidCheckoutScreen, shown);
        }

        [Fact]
        public void ATimerMissionsClockTicksOnceASecondThroughARevive_AndRunningOutLosesTheLevel_ThenTheMenuRunsAtNormalSpeed()
        {
            // Frames of 1/32 s add up exactly, so each tick of the level's clock finds a whole second passed.
            Action<float> seconds = s => { for (int i = 0; i < s * 32; i++) EngineLoop.Step(1f / 32); };
            MissionDefinition timed = Definitions.Missions.GetByID("north_america_a0_s2");
            var ticks = new List<int>();
            GameOverEvent over = null;
            // Each tick reports the seconds left.
            EventMessenger.AddListener<FinishInTimeTimeTick>(e => ticks.Add(e.SecondsLeft));
            EventMessenger.AddListener<GameOverEvent>(e => over = e);
            Assert.True(API.GamePlay.StartStoryMission(timed));
            ScreenManager.LoadMissionLevelAsync(timed);
            EnterLevel(timed.level);

            seconds(10.5f);
            // After 10.5 s the ticks are 89 down to 80, one a second.
            Assert.Equal(Enumerable.Range(80, 10).Reverse(), ticks);
            var waypoint = new GameObject("waypoint") { layer = LayerMask.NameToLayer(Layers.WAYPOINT_PLAYER) };
            waypoint.AddComponent<Waypoint>();
            Player.HealthData.Die(ShotInfo.GetDefault());
            Player.HealthData.Revive();
            Assert.Same(waypoint.transform, Player.GetComponent<MovementData>().Target); // taken to its nearest waypoint
            seconds(10.25f);
            // The clock kept ticking once a second through the death and the revive: 10 more
            // ticks, down to 70.
            Assert.Equal(70, ticks.Last());

            seconds(70.5f);
            Assert.Equal(0, ticks.Last());
            // At 0 seconds left the game isn't over yet, and the next second ends it.
            Assert.Null(over);
            seconds(1f);
            Assert.True(over.TimeIsUp);
            Assert.Equal(RoundEndState.Lost, Level.RoundEndState);
            Assert.Equal(Scenes.EndGame, Application.loadedLevelName);
            Assert.False(Missions.IsMissionComplete(timed));

            ScreenManager.LoadScene(Scenes.Metagame); // back in the menu, the game's clock goes on
            Frames(2);
            // Time scale is back to 1 in the menu, even after a level that ended on time up.
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void EachCheckerCompletesOrFailsOnItsOwnEvents()
        {
            StartLevelModel();
            var go = new GameObject("checkers");
            var done = new List<string>();
            var kills = Add<KillAllEnemies>(go, c => { c.Init(true); c.Completed += k => done.Add("kills"); });
            Add<KillXBosses>(go, c => { c.Init(2); c.Completed += k => done.Add("bosses"); });
            // Two computers to disable, and with 10 as its second value it later earns 2 × 10 = 20
            // coins.
            var computers = Add<DisableComputers>(go, c => { c.Init(2, 10); c.OnFinished += k => done.Add("computers"); });
            Add<MinimumLife>(go, c => { c.Init(50); c.OnFail += k => done.Add("life"); });
            Add<DontDie>(go, c => { c.OnDying += () => done.Add("dying"); c.OnFail += k => done.Add("died"); });
            var killTracker = go.AddComponent<KillCoinAndPointTracker>();
            var healthBonus = Add<HealthRemainingRewardTracker>(go, c => c.Init(2f));
            var health = go.AddComponent<HealthData>();
            EnemyDefinition grunt = Definitions.Enemies.GetByIDAndLevel("grunt", 1), boss = EnemyDef("boss\ttrue\t");

            // With only spawner kills required, what a house spawns counts neither in the total nor in the kills.
            Send(new NewEnemyPlannedEvent(Enemy.SourceTypes.Spawner, grunt), new NewEnemyPlannedEvent(Enemy.SourceTypes.House, grunt),
                Death(Enemy.SourceTypes.House, grunt));
            // One planned spawner enemy, and the house's death counts for nothing.
            Assert.Equal(new[] { 1, 0 }, new[] { kills.Total, kills.Killed });
            health.CurrentHealth = 50f;
            Send(Death(Enemy.SourceTypes.Spawner, boss), new ComputerDisabledEvent(), new PlayerHealthChangedEvent(health));
            // The spawner boss completes the kill objective at 1 of 1, while one boss, one
            // computer and 50 health aren't enough for the other checkers.
            Assert.Equal(new[] { "kills" }, done);
            EngineLoop.Step(); // the checkers' Start comes after the events of their first frame, which still count
            Assert.Equal(50, healthBonus.CoinsEarned(1)); // 2 coins a percent of 200 HP: 50 HP is 25%

            // One point below the minimum of 50 fails MinimumLife.
            health.CurrentHealth = 49f;
            Send(Death(Enemy.SourceTypes.Spawner, boss), new ComputerDisabledEvent(), new PlayerHealthChangedEvent(health),
                new PlayerDying(), new PlayerDied());
            // The second spawner death raises "kills" again, the bosses and computers reach 2,
            // life falls below 50, and DontDie reports the dying and then the death.
            Assert.Equal(new[] { "kills", "kills", "bosses", "computers", "life", "dying", "died" }, done);
            Assert.Equal(20, computers.CoinsEarned(1));
            // The kill tracker counts all three deaths, the house's one included.
            Assert.Equal(3, killTracker.KillCount());
        }

        [Fact]
        public void SpawnersPickTheirEnemyByWeight_ComeWithTheirGroupWhenThePlayerIsNear_AndAHousesKillCounts()
        {
            StartLevelModel();
            Func<string, int, Dictionary<string, object>> row = (data, group) => new Dictionary<string, object>
                { { "id", "s" }, { "group", (long)group }, { "data", data }, { "rotationX", "0" }, { "rotationY", "0" }, { "rotationZ", "0" }, { "rotationW", "1" } };
            var kills = new GameObject("objectives").AddComponent<KillAllEnemies>();
            Player player = LonePlayer();
            Spawner("near", new Vector3(0f, 0f, 10f)).Init(row("{\"grunt\": 1}", 1));
            Spawner("far", new Vector3(0f, 0f, 60f)).Init(row("{\"grunt\": 1}", 1));
            // The "other" spawner is in group 2 and 60 m to the side.
            Spawner("other", new Vector3(60f, 0f, 0f)).Init(row("{\"grunt\": 1}", 2));
            EnemySpawner house = Spawner("house", new Vector3(0f, 0f, -20f));
            house.gameObject.AddComponent<EnemyHouse>();
            Dictionary<string, object> houseRow = row("{\"grunt\": 1}", 0);
            // The house spawns grunts, 2 in all and 1 at a time.
            houseRow["enemy_house"] = new Dictionary<string, object>
                { { "enemy_house_id", "grunt" }, { "enemy_house_interval", 500L }, { "enemy_house_max", 2L }, { "enemy_house_concurrent", 1L } };
            house.Init(houseRow);

            RunFor(1f);
            // With the player at the origin, near spawns and far comes with it as part of the same
            // group; the house spawns too; other stays empty.
            Assert.Equal(new[] { -20f, 10f, 60f }, Enemies.Select(e => e.transform.position.z).OrderBy(z => z));
            player.transform.position = new Vector3(40f, 0f, 0f);
            RunFor(1f);
            // With the player at x = 40, the other group is near enough and spawns its grunt.
            Assert.Equal(4, Enemies.Count);
            for (int round = 0; round < 3; round++)
            {
                // Only the living are killed, over three rounds, so the house can replace its
                // grunt one at a time.
                Enemies.Where(e => !e.HealthData.IsDead).ToList().ForEach(e => e.HealthData.Die(ShotInfo.GetDefault()));
                RunFor(1f);
            }
            Assert.Equal(5, Enemies.Count); // the house spawns two, one at a time
            // The one object whose type is exactly Unit is killed, and its death is the sixth
            // kill.
            UnityEngine.Object.FindObjectsOfType(typeof(Unit)).Cast<Unit>().Single(u => u.GetType() == typeof(Unit)).HealthData.Die(ShotInfo.GetDefault());
            Assert.Equal(new[] { 6, 6 }, new[] { kills.Total, kills.Killed });

            // A fixed seed keeps the weighted picks repeatable.
            UnityEngine.Random.seed = 15;
            // With weights 3 to 1, about 150 of 200 Inits succeed, and the range allows for
            // chance.
            Assert.InRange(Enumerable.Range(0, 200).Count(i => Spawner("s", Vector3.zero).Init(row("{\"grunt\": 3, \"none\": 1}", 0))), 130, 170);
            // A weight of 0 is never picked.
            Assert.False(Spawner("s", Vector3.zero).Init(row("{\"grunt\": 0, \"none\": 1}", 0)));
        }

        [Fact]
        public void AKillsDropBundleFallsAsDropsThatFlyToThePlayerAtTheExit_AndArePickedUp()
        {
            StartLevelModel();
            LonePlayer();
            var drops = new GameObject("drops").AddComponent<DropPackSpawner>();
            var picked = new List<Item>();
            bool last = false;
            drops.OnDropPickedUp += picked.Add;
            drops.OnLastDropPickedUp = () => last = true;
            // A grunt whose drop bundle is the wooden chest dies 10 m from the player.
            Send(Death(Enemy.SourceTypes.Spawner, EnemyDef("chest_grunt\tfalse\tchest_wood"), new Vector3(10f, 0f, 0f)));
            UIFlashNoticeContainer notices = Notices();
            var tapped = new GameObject("tapped").AddComponent<Unit>();
            tapped.Init(Definitions.EnemiesArmors.All[0], Definitions.EnemyHealth.GetByID("grunt_health"), Definitions.EnemiesModels.Get("grunt", 1), "Enemy");
            Send(new InputTapEnemyEvent(Vector2.zero, tapped.transform));
            // Tapping a unit shows its name and health as a notice.
            Assert.Equal("Grunt 150/150", notices.TextNotice.text);
            RunFor(0.5f);
            Assert.Equal(1, drops.DropCount); // it waits where it fell, out of the player's reach

            Send(new AllDropsFlyToPlayerEvent()); // the player reached the exit
            RunFor(2f);
            Assert.Equal(0, drops.DropCount);
            // The last pickup raises OnLastDropPickedUp.
            Assert.True(last);
            Assert.Equal("coins", picked.Single().Id);
            Assert.Equal(650, Persistency.PePlayer.Coins); // the wooden chest's 150 coins
            Assert.Equal("150", notices.CoinsNotice.Amount.text); // shown after the tapped enemy's notice, and gone
            Assert.False(notices.CoinsNotice.gameObject.activeSelf || notices.TextNotice.gameObject.activeSelf);
        }

        /// <summary>The cheat panel as its scene holds it.</summary>
        static UIIngameCheat CheatPanel()
        {
            // The panel is inactive while its fields are filled, so the component wakes with them
            // already set.
            var panel = new GameObject("IngameCheat");
            panel.SetActive(false);
            var cheat = panel.AddComponent<UIIngameCheat>();
            cheat.Info = new GameObject("info").AddComponent<Text>();
            cheat.BGMToggle = new GameObject("bgm").AddComponent<Toggle>();
            cheat.SFXToggle = new GameObject("sfx").AddComponent<Toggle>();
            panel.SetActive(true);
            return cheat;
        }

        /// <summary>The HUD's notices as its scene holds them, joined to the level's events.</summary>
        static UIFlashNoticeContainer Notices()
        {
            var hud = new GameObject("notices");
            hud.SetActive(false);
            // The HUD is built inactive for the same reason, and is enabled once its notices are
            // in place.
            var container = hud.AddComponent<UIFlashNoticeContainer>();
            container.TextNotice = new GameObject("text").AddComponent<Text>();
            container.CoinsNotice = new GameObject("coins").AddComponent<UIIngameCoinsCollected>();
            container.CoinsNotice.Amount = new GameObject("amount").AddComponent<Text>();
            container.CoinsNotice.gameObject.AddComponent<UIFXGlowScaleFade>().Glow = new GameObject("glow").AddComponent<Image>();
            hud.AddComponent<FlashNoticesAdder>();
            hud.SetActive(true);
            return container;
        }
    }
}
