/*
 * Chases the player like SeekTask but completes once within the closeness threshold, stopping the
 * unit instead of continuing to follow.
 */
namespace PocketShooter 
{
    public class SeekAndStopTask : SeekTask 
    {
        public SeekAndStopTask(double closenessTreshold) : base(closenessTreshold) 
        {
        }

        public override void Update() 
        {
            if (IsAlreadyCloseEnough()) 
            {
                Stand();
                Complete();
            } else 
            {
                Run();
            }
        }
    }
}
