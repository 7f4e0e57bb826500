namespace PocketShooter
{
    /// <summary>
    /// Sent when the player reaches the exit point of the level.
    /// </summary>
    public class PlayerReachedEndOfLevelEvent : GameEvent
    {
    }
}
