using System;

namespace Alsanor.Threadsafe
{
    /// <summary>
    /// Wall clock readings that are safe on any thread: they use System.DateTime, never the
    /// engine's Time, which only the main thread may call.
    /// </summary>
    public static class Time
    {
        private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static double EpochTime()
        {
            return (DateTime.UtcNow - EPOCH).TotalSeconds;
        }

        public static DateTime UtcNow()
        {
            return DateTime.UtcNow;
        }

        public static DateTime Now()
        {
            return DateTime.Now;
        }
    }
}
