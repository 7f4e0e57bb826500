namespace PocketShooter
{
    /// <summary>
    /// Sent when the player's unit has died, after PlayerDying.
    /// </summary>
    public class PlayerDied : GameEvent
    {
    }
}
