namespace PocketShooter
{
    /// <summary>
    /// Sent when the scientist the player escorts takes damage.
    /// </summary>
    public class ScientistDamaged : GameEvent
    {
    }
}
