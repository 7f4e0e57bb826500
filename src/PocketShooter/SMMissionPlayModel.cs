namespace PocketShooter
{
    /// <summary>
    /// The state of the mission being played, kept by the mission play service; Difficulty is set
    /// for bureau missions.
    /// </summary>
    public class SMMissionPlayModel
    {
        public DifficultyModifier Difficulty { get; set; }

        public int TimesDied { get; set; }

        /// <summary>
        /// The coin_mod of the highest combo reached, 0 without a combo.
        /// </summary>
        public float HighestComboCoinModifier { get; set; }
    }
}
