namespace PocketShooter
{
    /// <summary>
    /// The state of the level being played, kept by the level play service.
    /// </summary>
    public class SMLevelPlayModel
    {
        public SMLevelPlayModel(MissionDefinitionBase missionDefinition)
        {
            MissionDefinition = missionDefinition;
        }

        public MissionDefinitionBase MissionDefinition { get; private set; }

        /// <summary>
        /// The enemies killed in the level so far.
        /// </summary>
        public int TotalEnemies { get; set; }

        /// <summary>
        /// The coins of the enemies killed (coin_per_kill), paid as the level's reward on a win.
        /// </summary>
        public int CoinsEarned { get; set; }

        public int CurrentKillStreak { get; set; }

        /// <summary>
        /// Lost until the level ends (Lost is the enum's default).
        /// </summary>
        public RoundEndState RoundEndState { get; set; }

        /// <summary>
        /// Seconds left on the timer of a timer mission, stored when the timer stops.
        /// </summary>
        public int TimeRemainingInSeconds { get; set; }
    }
}
