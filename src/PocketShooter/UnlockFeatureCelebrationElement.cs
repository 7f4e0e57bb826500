namespace PocketShooter
{
    /// <summary>
    /// Queues the celebration popup of a feature that was unlocked.
    /// </summary>
    public class UnlockFeatureCelebrationElement : QueueElement
    {
        public readonly UnlockId UnlockId;

        public UnlockFeatureCelebrationElement(UnlockId unlockId, int priority) : base(priority, false)
        {
            UnlockId = unlockId;
        }
    }
}
