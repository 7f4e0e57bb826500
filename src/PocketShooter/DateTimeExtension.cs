using System;

namespace PocketShooter
{
    /// <summary>
    /// Epoch times are whole or fractional seconds since 1970-01-01 UTC.
    /// </summary>
    public static class DateTimeExtension
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime FromEpoch(double seconds)
        {
            return Epoch.AddSeconds(seconds);
        }

        public static long ToEpoch(this DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - Epoch).TotalSeconds;
        }
    }
}
