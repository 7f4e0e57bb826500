namespace PocketShooter
{
    /// <summary>
    /// Who dealt a damage; a kill scores only when the player made it.
    /// </summary>
    public class DamageSource
    {
        public enum DamageSourceType
        {
            Player
        }
    }
}
