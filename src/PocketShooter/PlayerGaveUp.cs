namespace PocketShooter
{
    /// <summary>
    /// Sent when the player gives the level up instead of being revived, with the state the level
    /// ends in.
    /// </summary>
    public class PlayerGaveUp : GameEvent
    {
        public readonly RoundEndState State;

        public PlayerGaveUp(RoundEndState state)
        {
            State = state;
        }
    }
}
