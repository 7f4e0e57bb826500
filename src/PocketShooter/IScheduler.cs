/*
 * Schedules actions after a TimeSpan, once or recurring, with an optional delay that defaults to
 * zero; every overload returns an ICancelable handle. It also supplies UTC and device clocks.
 */
using System;

namespace PocketShooter
{
    public interface IScheduler : IService
    {
        /// <summary>
        /// Overloads differ only by callback type; this one passes a DateTime and a float.
        /// </summary>
        ICancelable Schedule(Action<DateTime, float> action,
            TimeSpan timeSpan,
            bool recurring = false,
            TimeSpan delay = default(TimeSpan));

        ICancelable Schedule(Action action,
            TimeSpan timeSpan,
            bool recurring = false,
            TimeSpan delay = default(TimeSpan));

        ICancelable ScheduleTick(Action tickAction,
            TimeSpan delay = default(TimeSpan));

        ICancelable ScheduleTick(Action<DateTime, float> tickAction,
            TimeSpan delay = default(TimeSpan));

        void ScheduleOnNextFrame(Action action);

        double UtcTimeStamp { get; }

        DateTime UtcNow { get; }

        DateTime DeviceNow { get; }
    }
}
