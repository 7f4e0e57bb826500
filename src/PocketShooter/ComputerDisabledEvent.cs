namespace PocketShooter
{
    /// <summary>
    /// Sent when a computer of the level has been disabled; DisableComputers counts them.
    /// </summary>
    public class ComputerDisabledEvent : GameEvent
    {
    }
}
