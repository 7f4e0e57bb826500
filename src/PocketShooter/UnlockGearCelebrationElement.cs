namespace PocketShooter
{
    /// <summary>
    /// Queues the celebration popup of a blueprint that a finished mission unlocked, at the
    /// blueprint's celebration priority.
    /// </summary>
    public class UnlockGearCelebrationElement : QueueElement
    {
        public readonly BlueprintDefinition BlueprintDefinition;

        public UnlockGearCelebrationElement(BlueprintDefinition blueprintDefinition) : base(blueprintDefinition.CelebrationPriority, false)
        {
            BlueprintDefinition = blueprintDefinition;
        }
    }
}
