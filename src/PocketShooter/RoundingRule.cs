/*
 * Rounding rules; none is 0, so an unset rule means none.
 */
namespace PocketShooter
{
    public enum RoundingRule
    {
        none,
        roundToInt,
        roundToC
    }
}
