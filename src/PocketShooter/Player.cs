namespace PocketShooter
{
    /// <summary>
    /// The unit the player controls. It tells the level about its health: PlayerHealthChangedEvent on
    /// damage and revive, PlayerDying then PlayerDied on death, PlayerRevived on revive.
    /// </summary>
    public class Player : Unit
    {
        public AnimatorController AnimatorController
        {
            get { return GetComponent<AnimatorController>(); }
        }

        private PlayerState _currentState;

        /// <summary>
        /// A PlayerMoveState set here sends the player to its target.
        /// </summary>
        public PlayerState CurrentState
        {
            get { return _currentState; }
            set
            {
                _currentState = value;
                var moveState = value as PlayerMoveState;
                if (moveState != null)
                {
                    GetComponent<MovementData>().SetTarget(moveState.Target);
                }
            }
        }

        private void Start()
        {
            CurrentState = new PlayerMoveState(transform);
            HealthData.OnDamage += OnDamage;
            HealthData.OnDeath += OnDeath;
            HealthData.OnRevive += OnRevive;
        }

        private void OnDamage(float damage)
        {
            EventMessenger.Dispatch(new PlayerHealthChangedEvent(HealthData));
        }

        private void OnDeath()
        {
            EventMessenger.Dispatch(new PlayerDying());
            CurrentState = new PlayerDeadState();
            EventMessenger.Dispatch(new PlayerDied());
        }

        private void OnRevive()
        {
            CurrentState = new PlayerMoveState(transform);
            AnimatorController.Play(AnimationType.Revive);
            EventMessenger.Dispatch(new PlayerHealthChangedEvent(HealthData));
            EventMessenger.Dispatch(new PlayerRevived());
        }
    }
}
