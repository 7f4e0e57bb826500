namespace PocketShooter
{
    /// <summary>
    /// What the player's unit is doing: moving between waypoints or dead.
    /// </summary>
    public abstract class PlayerState
    {
    }
}
