namespace PocketShooter
{
    /// <summary>
    /// Sent when the level is lost; TimeIsUp when the timer of a timer mission ran out.
    /// </summary>
    public class GameOverEvent : GameEvent
    {
        public readonly bool TimeIsUp;

        public GameOverEvent(bool timeIsUp)
        {
            TimeIsUp = timeIsUp;
        }
    }
}
