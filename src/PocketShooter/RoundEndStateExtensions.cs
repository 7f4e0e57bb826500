/*
 * Boolean helpers over RoundEndState: only Won counts as a win, and every other state counts as a
 * loss.
 */
namespace PocketShooter
{
    public static class RoundEndStateExtensions
    {
        public static bool RoundWon(this RoundEndState state)
        {
            if (state != RoundEndState.Won)
            {
                return false;
            }
                return true;
        }

        public static bool RoundLost(this RoundEndState state)
        {
            return state.RoundWon() == false;
        }
    }
}
