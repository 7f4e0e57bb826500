using System;

namespace PocketShooter
{
    public static class StringUtils
    {
        /// <summary>
        /// A countdown as m:ss, or h:mm:ss from one hour on; a time past is 0:00.
        /// </summary>
        public static string GetFormattedTime(TimeSpan time)
        {
            if (time < TimeSpan.Zero)
                time = TimeSpan.Zero;
            if (time.TotalHours >= 1)
                return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
            return string.Format("{0}:{1:00}", time.Minutes, time.Seconds);
        }
    }
}
