namespace PocketShooter
{
    /// <summary>
    /// The player has died and waits to be revived.
    /// </summary>
    public class PlayerDeadState : PlayerState
    {
    }
}
