using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using PocketShooter;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts with an empty scene and ends the session the way the player does on quit.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            EngineLoop.Shutdown();
            ServiceLocator.Clear();
            ClearEventListeners();
        }

        /// <summary>A new session starts with no listener left by the last one, as a new process would
        /// (ScreenManager's static first-mission listeners wait for events a short session never sends).</summary>
        protected static void ClearEventListeners()
        {
            ((IDictionary)typeof(EventMessenger).GetField("_listeners", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }

        protected static void RunFor(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += EngineLoop.DefaultDeltaTime) EngineLoop.Step();
        }

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++) EngineLoop.Step();
        }

        /// <summary>Runs frames until the condition holds (an answer from a server on another thread), 10 seconds at most.</summary>
        protected static void WaitUntil(Func<bool> done)
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(10);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out");
                EngineLoop.Step();
                Thread.Sleep(5);
            }
        }

        /// <summary>What the action logs as errors and exceptions.</summary>
        protected static string ErrorsDuring(Action action)
        {
            TextWriter console = Console.Error;
            var errors = new StringWriter();
            Console.SetError(errors);
            try { action(); }
            finally { Console.SetError(console); }
            return errors.ToString();
        }

        /// <summary>Runs the action on a device whose locale writes decimals with a comma.</summary>
        internal static void OnACommaLocale(Action action)
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { action(); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        }

        public virtual void Dispose()
        {
            EngineLoop.Shutdown();
            ServiceLocator.Clear();
        }
    }

    /// <summary>The game as the start object boots it, saving under a folder of its own.</summary>
    public abstract class StartedGameTest : EngineTest
    {
        protected readonly string _dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected StartedGameTest()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", _dataPath);
            Boot();
        }

        /// <summary>A start of the game, as after a restart when one ran before.</summary>
        protected static void Boot()
        {
            new GameObject("GameController").AddComponent<GameController>();
            EngineLoop.Step();
        }

        /// <summary>Quits the running game and starts it again on the same save.</summary>
        protected static void Restart()
        {
            EngineLoop.Shutdown();
            ServiceLocator.Clear();
            ClearEventListeners();
            Boot();
        }

        protected static GameStateService State { get { return ServiceLocator.Get<GameStateService>(); } }

        protected static string SavedState { get { return Path.Combine(Paths.GetModelsFolder(), "gamestate.json"); } }

        protected static void Finish(string mission)
        {
            State.Write(() => ServiceLocator.Get<MissionService>().FinishMission(Definitions.Missions.GetByID(mission)));
        }

        protected static SMPerk AddPerk(string id, int level, int xp = 0)
        {
            var item = new PerkItem(id) { XP = xp };
            item.LevelUpTo(level);
            State.Write(() => Persistency.Inventory.Add(item));
            return new SMPerk(item);
        }

        /// <summary>Plays the mission to the end as the level code reports it: grunts of level 1 (10 coins) killed by the
        /// player for 20 XP each, the given seconds apart. Returns the medals of the round.</summary>
        protected static int Play(MissionDefinition mission, int kills, RoundEndState end, double secondsBetweenKills = 0)
        {
            Assert.True(API.GamePlay.StartStoryMission(mission));
            API.GamePlay.LevelStarted();
            EnemyDefinition grunt = Definitions.Enemies.GetByIDAndLevel("grunt", 1);
            for (int i = 0; i < kills; i++)
            {
                if (i > 0) ServiceLocator.Get<Scheduler>().Update(secondsBetweenKills);
                EventMessenger.Dispatch(new EnemyDeathEvent("grunt" + i, grunt, Definitions.EnemiesArmors.Get(grunt.armor, 1),
                    Enemy.SourceTypes.Spawner, 20, ShotInfo.GetDefault()));
            }
            API.GamePlay.LevelFinished(end, 100f, 40);
            return ServiceLocator.Get<ScoreService>().CurrentRoundMedalScore;
        }

        public override void Dispose()
        {
            base.Dispose();
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
            Directory.Delete(_dataPath, true);
        }
    }

    /// <summary>The definition tables the game ships, loaded as the start loads them.</summary>
    public abstract class DefinitionsTest
    {
        protected DefinitionsTest()
        {
            Definitions.InitializeDefinitions(Application.dataPath + "/Resources/", null, "default", true);
        }
    }
}
