namespace PocketShooter
{
    /// <summary>
    /// Sent when the player reaches the exit with drops still out: every drop flies to the player.
    /// </summary>
    public class AllDropsFlyToPlayerEvent : GameEvent
    {
    }
}
