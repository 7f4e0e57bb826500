/*
 * Rounding directions; none is 0 and so the default.
 */
namespace PocketShooter
{
    public enum RoundingDirection
    {
        none,
        up,
        down,
        halfUp
    }
}
