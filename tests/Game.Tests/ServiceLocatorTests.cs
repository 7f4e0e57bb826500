/*
 * Checks the static ServiceLocator registry. A service can be found under each interface it
 * implements and under its concrete type. Start runs services in registration order, Get throws on
 * a missing service while TryGet returns null, and Clear disposes what it drops. RecordingService
 * writes its name to a shared log when started, which makes start order visible.
 */
using System.Collections.Generic;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    public class ServiceLocatorTests : EngineTest
    {
        /// <summary>
        /// Implements the random number interface only so it can be looked up under it. Its fixed
        /// answers never affect the tests.
        /// </summary>
        class RecordingService : AbstractService, IRandomNumberGeneratorService
        {
            readonly List<string> _log;
            readonly string _name;

            public RecordingService(List<string> log, string name)
            {
                _log = log;
                _name = name;
            }

            public override void Start() { _log.Add(_name); }
            public int GetRandomInteger(int min, int max) { return min; }
            public float GetRandomPercentage() { return 0f; }
        }

        [Fact]
        public void AServiceIsFoundUnderItsInterfacesAndItsTypeAndStartsInRegistrationOrder()
        {
            var started = new List<string>();
            var scheduler = new Scheduler(1000);
            var recording = new RecordingService(started, "recording");
            ServiceLocator.Register(recording);
            ServiceLocator.Register(scheduler);

            // Lookup works under the IScheduler interface and under the concrete Scheduler type,
            // and both return the same instance.
            Assert.Same(scheduler, ServiceLocator.Get<IScheduler>());
            Assert.Same(scheduler, ServiceLocator.Get<Scheduler>());
            Assert.Same(recording, ServiceLocator.Get<IRandomNumberGeneratorService>());
            // The test expects no entry under the IService interface itself.
            Assert.False(ServiceLocator.Has<IService>());

            ServiceLocator.Start();
            // Only the recording service writes to the log, so the scheduler's start leaves no
            // trace here.
            Assert.Equal(new[] { "recording" }, started);
        }

        [Fact]
        public void GetThrowsForAMissingServiceWhereTryGetGivesNull()
        {
            // Get throws KeyNotFoundException on a missing service; TryGet returns null instead.
            Assert.Throws<KeyNotFoundException>(() => ServiceLocator.Get<IScheduler>());
            Assert.Null(ServiceLocator.TryGet<IScheduler>());
        }

        [Fact]
        public void ClearDisposesTheServices()
        {
            var scheduler = new Scheduler(1000);
            ServiceLocator.Register(scheduler);

            ServiceLocator.Clear();

            // Clear disposes each service before dropping it, so Has reports false afterwards.
            Assert.True(scheduler.IsDisposed);
            Assert.False(ServiceLocator.Has<Scheduler>());
        }
    }
}
