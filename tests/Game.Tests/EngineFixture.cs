using System;
using System.Collections;
using System.IO;
using System.Reflection;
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

        public override void Dispose()
        {
            base.Dispose();
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
            Directory.Delete(_dataPath, true);
        }
    }
}
