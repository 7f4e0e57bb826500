namespace PocketShooter
{
    /// <summary>
    /// The unit the player controls.
    /// </summary>
    public class Player : Unit
    {
    }
}
