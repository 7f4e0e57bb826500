/*
 * Completes immediately on Awake. The stored duration is read only by IsValid, so it only serves
 * to reject definitions with zero or negative milliseconds.
 */
namespace PocketShooter 
{
    public class ShowIndicatorTask : Task 
    {
        private readonly int _aliveDurationInMilliseconds;

        public ShowIndicatorTask(int aliveDurationInMilliseconds) 
        {
            _aliveDurationInMilliseconds = aliveDurationInMilliseconds;
        }

        public override bool IsValid() 
        {
            return _aliveDurationInMilliseconds > 0;
        }

        public override void Awake() 
        {
            Complete();
        }
    }
}
