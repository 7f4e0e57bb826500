/*
 * Sets the AI's state to a named value on Awake and completes at once. The parameterless
 * constructor uses "default", and a null or empty name fails validation.
 */
namespace PocketShooter 
{
    public class StateTask : Task 
    {
        private readonly string _state;

        public StateTask() 
        {
            _state = "default";
        }

        public StateTask(string state) 
        {
            _state = state;
        }

        public override bool IsValid() 
        {
            return !string.IsNullOrEmpty(_state);
        }

        public override void Awake() 
        {
            AI.SetState(_state);
            Complete();
        }
    }
}
