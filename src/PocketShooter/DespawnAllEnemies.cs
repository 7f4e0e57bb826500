namespace PocketShooter
{
    /// <summary>
    /// Sent when the level's enemies are to be taken away: after the last objective of a level that clears on completion, or when its bosses are killed.
    /// </summary>
    public class DespawnAllEnemies : GameEvent
    {
    }
}
