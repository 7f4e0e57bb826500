namespace PocketShooter
{
    /// <summary>
    /// Sent when a weapon's reload ends or is cut short.
    /// </summary>
    public class ReloadFinishEvent : GameEvent
    {
    }
}
