using System;

namespace PocketShooter
{
    /// <summary>
    /// The tournament: matches and divisions against the backend. Match times travel to the
    /// server as whole milliseconds.
    /// </summary>
    public class TournamentService : AbstractService
    {
        public static int ServerDurationFromTimespan(TimeSpan duration)
        {
            return (int)Math.Round(duration.TotalMilliseconds);
        }

        public static TimeSpan TimespanFromServerDuration(int duration)
        {
            return TimeSpan.FromMilliseconds(duration);
        }
    }
}
