using System;

namespace PocketShooter
{
    /// <summary>
    /// The tournament: matches and divisions against the backend. Match times travel to the
    /// server as whole milliseconds.
    /// </summary>
    public class TournamentService : AbstractService
    {
        private SMTournamentSetup _setup;

        public static int ServerDurationFromTimespan(TimeSpan duration)
        {
            return (int)Math.Round(duration.TotalMilliseconds);
        }

        public static TimeSpan TimespanFromServerDuration(int duration)
        {
            return TimeSpan.FromMilliseconds(duration);
        }

        /// <summary>
        /// Tokens to search a match: the "tournament_cost" XP row at the player's level.
        /// </summary>
        public Currency Cost
        {
            get { return TokensForPlayerLevel("tournament_cost"); }
        }

        /// <summary>
        /// Tokens to skip to another match: the "tournament_skip_cost" XP row at the player's level.
        /// </summary>
        public Currency CostSkip
        {
            get { return TokensForPlayerLevel("tournament_skip_cost"); }
        }

        /// <summary>
        /// True once the server has sent a tournament setup for this player.
        /// </summary>
        public bool IsTournamentUser
        {
            get { return _setup != null; }
        }

        public bool InMaintenance { get; private set; }

        /// <summary>
        /// The match being played, if any.
        /// </summary>
        public SMMatch CurrentMatch { get; set; }

        /// <summary>
        /// Whether the report of points missed while away was shown this session.
        /// </summary>
        public bool ShowedAFKTournamentReport { get; set; }

        /// <summary>
        /// Takes the server's tournament setup (null when it sent none) and maintenance flag.
        /// </summary>
        public void Setup(SMTournamentSetup setup, bool inMaintenance)
        {
            _setup = setup;
            InMaintenance = inMaintenance;
        }

        /// <summary>
        /// Division points from the matches the player missed while away, as the server setup
        /// reports them; 0 without a setup.
        /// </summary>
        public int GetMissedMatchesPoints()
        {
            return _setup == null ? 0 : _setup.MissedMatchesPoints;
        }

        private static Currency TokensForPlayerLevel(string xpRow)
        {
            int level = ServiceLocator.Get<IPlayerService>().Player.Level;
            return Currency.Tokens(Definitions.XPs.GetByID(xpRow).GetXpForLevel(level));
        }
    }
}
