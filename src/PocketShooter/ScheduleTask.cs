/*
 * Runs a named AI schedule as a task. The id must name an entry in the schedule definitions. Awake
 * looks the schedule up and installs it as the current state of a private state machine. Update
 * ticks the schedule until Sleep clears that state.
 */
namespace PocketShooter 
{
    public class ScheduleTask : Task 
    {
        private readonly string _id;

        private readonly StateMachine _stateMachine;

        public ScheduleTask(string id) 
        {
            _id = id;

            _stateMachine = new StateMachine(null);
        }

        public Schedule TaskSchedule { get; private set; }

        public override bool IsValid() 
        {
            return !string.IsNullOrEmpty(_id) && Definitions.AI.Schedules.Values.ContainsKey(_id);
        }

        public override void Awake() 
        {
            TaskSchedule = AI.GetSchedule(_id);

            _stateMachine.Data = AI;
            _stateMachine.CurrentState = TaskSchedule;
        }

        public override void Update() 
        {
            // Update ticks the schedule directly rather than through the state machine, which only
            // holds it as its current state.
            TaskSchedule.Update();
        }

        public override void Sleep() 
        {
            _stateMachine.CurrentState = null;
        }
    }
}
