/*
 * Runs tracking end to end. A local collector listens on a free port, and a backend server runs
 * alongside it. Environment variables point the game at both, and the game boots. The test sends a
 * generic settings event and waits until the collector has seen the wakeup and settings events
 * plus a request under /w/pgr. It then checks the settings request's path and query, and that
 * shutdown saves the sender's queue file under the data path. The finally block restores the
 * environment, resets the library's static fields and deletes the temporary directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Alsanor.Tracking;
using BackendStubs;
using PocketShooter;
using TrackingStubs;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TrackingTests : EngineTest
    {
        [Fact]
        public void TheSignInsWakeupAndAGenericEventReachTheCollectorWithTheirNamesAndParameters()
        {
            string oldHost = Environment.GetEnvironmentVariable("TRACKING_HOST");
            string oldData = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
            // A GUID in the name keeps the data directory unique for each run.
            string dataPath = Path.Combine(Path.GetTempPath(), "tracking-test-" + Guid.NewGuid().ToString("N"));
            int port = FreePort();
            // Resetting before the run clears static state left by any earlier test in the same
            // process.
            ResetTrackingLibrary();
            try
            {
                using (var collector = new TrackingCollector(port))
                using (var backend = new BackendServer(0))
                {
                    // All tracking requests go under the /w prefix, as the /w/event and /w/pgr
                    // checks below expect.
                    Environment.SetEnvironmentVariable("TRACKING_HOST", "http://127.0.0.1:" + port + "/w");
                    Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
                    Environment.SetEnvironmentVariable("BACKEND_HOST", "http://127.0.0.1:" + backend.Port);

                    new GameObject("GameController").AddComponent<GameController>();
                    // Tracking calls wait until GameStateService is registered, a sign that boot
                    // has progressed.
                    WaitUntil(() => ServiceLocator.Has<GameStateService>());
                    TrackingService.TrackGenericEvent(new GenericTrackingParam(GenericTrackedEventType.settings, "music", "", 1, 0));

                    // The wait checks names inside the query strings, so the order in which
                    // requests arrive does not matter.
                    WaitUntil(() => new[] { "name=wakeup", "name=settings" }.All(name => collector.Requests.Any(r => r.Contains(name))) && collector.Requests.Any(r => r.StartsWith("/w/pgr?")));

                    var call = collector.Requests.First(r => r.Contains("name=settings"));
                    Assert.StartsWith("/w/event?", call);
                    Assert.Contains("subtype1=music", call);
                    Assert.Contains("value1=1", call);
                    Assert.Contains("language=en", call);

                    // Quitting (GameController clears the services) stops the sender's thread and saves its queue.
                    EngineLoop.Shutdown();
                    Assert.True(File.Exists(Path.Combine(dataPath, "trk", RequestQueue.PERSISTENT_DATA_FILENAME)));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TRACKING_HOST", oldHost);
                Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", oldData);
                // BACKEND_HOST is not saved beforehand; it is set to null, which removes the
                // variable.
                Environment.SetEnvironmentVariable("BACKEND_HOST", null);
                ResetTrackingLibrary();
                if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
            }
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose a free port. Stopping the listener releases it for
        /// the collector to bind.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // The library keeps its parts in static fields for the whole process; a test starts from none.
        private static void ResetTrackingLibrary()
        {
            // Literal fields are constants and cannot be set, so only the other private static
            // fields are nulled.
            foreach (var field in typeof(Tracking).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
                field.SetValue(null, null);
        }
    }
}
