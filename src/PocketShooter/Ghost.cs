namespace PocketShooter
{
    /// <summary>
    /// A friendly unit that is not the player; the level exit ignores it.
    /// </summary>
    public class Ghost : Unit
    {
    }
}
