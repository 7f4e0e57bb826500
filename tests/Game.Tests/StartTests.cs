/*
 * Boots the game by adding a GameController to a new object. The tests check that services
 * register, that the scheduler advances with engine time, and that shutdown clears services only
 * after objects that use them are destroyed, so no errors are logged.
 */
using System;
using PocketShooter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void TheStartObjectBootsTheServicesAndTicksTheScheduler()
        {
            new GameObject("GameController").AddComponent<GameController>();
            Assert.NotNull(GameController.Instance);
            Assert.NotNull(ServiceLocator.Get<IRandomNumberGeneratorService>());
            Assert.NotNull(ServiceLocator.Get<ISettingsService>());

            bool fired = false;
            ServiceLocator.Get<IScheduler>().Schedule(() => fired = true, TimeSpan.FromSeconds(1));
            // At 0.9 s the one-second action has not fired; 0.2 s more brings the total to 1.1 s,
            // past its due time.
            RunFor(0.9f);
            Assert.False(fired);
            RunFor(0.2f);
            Assert.True(fired);
        }

        [Fact]
        public void QuittingClearsTheServicesAfterTheObjectsThatUseThemAreGone()
        {
            new GameObject("GameController").AddComponent<GameController>();
            // A badge of the menu, which unsubscribes from its service as it is destroyed.
            var badge = new GameObject("badge");
            var marker = new GameObject("count").AddComponent<UIQuantityMarker>();
            marker.Quantity = marker.gameObject.AddComponent<UnityEngine.UI.Text>();
            marker.transform.SetParent(badge.transform);
            // The badge subscribes to its service while the game runs and unsubscribes when
            // destroyed during shutdown.
            badge.AddComponent<UIAvailableUnopenedPerkPack>();

            // An empty string from ErrorsDuring means shutdown logged no errors.
            Assert.Equal("", ErrorsDuring(EngineLoop.Shutdown));

            Assert.Null(ServiceLocator.TryGet<IScheduler>());
        }
    }
}
