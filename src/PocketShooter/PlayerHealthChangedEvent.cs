namespace PocketShooter
{
    /// <summary>
    /// Sent when the player's health changes, with the player's health.
    /// </summary>
    public class PlayerHealthChangedEvent : GameEvent
    {
        public readonly HealthData HealthData;

        public PlayerHealthChangedEvent(HealthData healthData)
        {
            HealthData = healthData;
        }
    }
}
