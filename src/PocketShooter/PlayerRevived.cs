namespace PocketShooter
{
    /// <summary>
    /// Sent when the player's unit is revived.
    /// </summary>
    public class PlayerRevived : GameEvent
    {
    }
}
