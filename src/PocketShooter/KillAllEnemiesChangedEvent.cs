namespace PocketShooter
{
    /// <summary>
    /// Sent when the count of the enemies killed or to kill changes.
    /// </summary>
    public class KillAllEnemiesChangedEvent : GameEvent
    {
        public readonly int Killed;
        public readonly int Total;

        public KillAllEnemiesChangedEvent(int killed, int total)
        {
            Killed = killed;
            Total = total;
        }
    }
}
