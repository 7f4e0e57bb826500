namespace PocketShooter
{
    /// <summary>
    /// Sent when the count of the bosses killed or to kill changes.
    /// </summary>
    public class KillXBossesChangedEvent : GameEvent
    {
        public readonly int Killed;
        public readonly int Total;

        public KillXBossesChangedEvent(int killed, int total)
        {
            Killed = killed;
            Total = total;
        }
    }
}
