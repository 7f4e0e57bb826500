namespace PocketShooter
{
    /// <summary>
    /// An entry of the popup priority queue; the lowest Priority value is shown first. A queue
    /// killer drops the rest of the queue once it is shown.
    /// </summary>
    public abstract class QueueElement
    {
        public int Priority { get; private set; }

        public bool IsQueueKiller { get; private set; }

        protected QueueElement(int priority, bool isQueueKiller)
        {
            Priority = priority;
            IsQueueKiller = isQueueKiller;
        }
    }
}
