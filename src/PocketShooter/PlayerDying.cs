namespace PocketShooter
{
    /// <summary>
    /// Sent when the player's unit dies, before PlayerDied, so a listener can act before the death counts.
    /// </summary>
    public class PlayerDying : GameEvent
    {
    }
}
