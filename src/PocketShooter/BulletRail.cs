namespace PocketShooter
{
    /// <summary>
    /// A rail shot flies like a straight bullet; a rail weapon that penetrates goes on through the units
    /// it hits.
    /// </summary>
    public class BulletRail : BulletStraight
    {
    }
}
