namespace PocketShooter
{
    /// <summary>
    /// Sent when a story sequence has been marked seen.
    /// </summary>
    public class StorySequenceSeenEvent : GameEvent
    {
    }
}
