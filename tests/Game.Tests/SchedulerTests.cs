/*
 * Drives Scheduler purely through explicit Update calls that pass elapsed seconds, with no engine
 * loop involved. The tests check three things: due one-shot actions run in time order within a
 * single Update, recurring ticks fire again each interval, and disposing the returned handle stops
 * its action. xUnit builds a new class instance for every test, so each test gets its own
 * scheduler from the field.
 */
using System;
using System.Collections.Generic;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    public class SchedulerTests
    {
        readonly Scheduler _scheduler = new Scheduler(1000);

        [Fact]
        public void EveryDueActionRunsInTheSameUpdateInOrderOfTime()
        {
            var ran = new List<string>();
            _scheduler.Schedule(() => ran.Add("c"), TimeSpan.FromSeconds(3));
            _scheduler.Schedule(() => ran.Add("a"), TimeSpan.FromSeconds(1));
            _scheduler.Schedule(() => ran.Add("b"), TimeSpan.FromSeconds(2));
            _scheduler.Schedule(() => ran.Add("later"), TimeSpan.FromSeconds(10));

            // Five seconds covers the 1, 2 and 3 s actions but not the 10 s one, so "later" stays
            // queued and does not appear in the list. The order follows due time, not the order of
            // the Schedule calls.
            _scheduler.Update(5);

            Assert.Equal(new[] { "a", "b", "c" }, ran);
        }

        [Fact]
        public void OneShotRunsOnceAndRecurringRunsEachInterval()
        {
            int once = 0, ticks = 0;
            _scheduler.Schedule(() => once++, TimeSpan.FromSeconds(1));
            _scheduler.ScheduleTick(() => ticks++, TimeSpan.FromSeconds(2));

            for (int i = 0; i < 5; i++)
                _scheduler.Update(1);

            Assert.Equal(1, once);
            Assert.Equal(3, ticks);
        }

        [Fact]
        public void ACanceledActionDoesNotRun()
        {
            bool ran = false;
            ICancelable action = _scheduler.Schedule(() => ran = true, TimeSpan.FromSeconds(1));

            // Disposing is the only cancel step; the Update that follows would otherwise be past
            // the one-second due time.
            action.Dispose();
            _scheduler.Update(2);

            Assert.False(ran);
            Assert.True(action.IsCanceled);
        }
    }
}
