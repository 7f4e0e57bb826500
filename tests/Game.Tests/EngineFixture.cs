using System;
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
}
