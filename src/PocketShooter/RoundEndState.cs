/*
 * Round outcomes; Lost is 0, so an unset value reads as Lost, while Won is 1.
 */
namespace PocketShooter
{
    public enum RoundEndState
    {
        Won = 1,
        Lost = 0,
        Quit = 2
    }
}
