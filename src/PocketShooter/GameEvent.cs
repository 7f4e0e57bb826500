namespace PocketShooter
{
    /// <summary>
    /// Base of every event sent through EventMessenger.
    /// </summary>
    public abstract class GameEvent
    {
    }
}
