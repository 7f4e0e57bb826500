namespace PocketShooter
{
    /// <summary>
    /// Queues the storytelling screen with the sequence the story service has set up.
    /// </summary>
    public class StorytellingElement : QueueElement
    {
        public StorytellingElement(int priority, bool isQueueKiller) : base(priority, isQueueKiller)
        {
        }
    }
}
