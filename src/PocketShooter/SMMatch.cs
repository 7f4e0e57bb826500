using System;

namespace PocketShooter
{
    /// <summary>
    /// One tournament match: the mission and enemy level played, the opponent's time to beat and
    /// the player's own time once finished.
    /// </summary>
    public class SMMatch
    {
        public TournamentGameState State { get; set; }

        public string MissionID { get; set; }

        public int EnemyLevel { get; set; }

        public TimeSpan OpponentTime { get; set; }

        /// <summary>
        /// UTC time the match started; MyTime is measured from it.
        /// </summary>
        public DateTime StartTime { get; set; }

        public TimeSpan MyTime { get; set; }
    }
}
