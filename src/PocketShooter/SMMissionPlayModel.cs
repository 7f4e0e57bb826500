namespace PocketShooter
{
    /// <summary>
    /// The state of the mission being played, kept by the mission play service; Difficulty is set
    /// for bureau missions.
    /// </summary>
    public class SMMissionPlayModel
    {
        public DifficultyModifier Difficulty { get; set; }
    }
}
