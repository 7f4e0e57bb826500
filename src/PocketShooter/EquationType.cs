/*
 * Names equation shapes; none is 0 and so the default of an unset field.
 */
namespace PocketShooter
{
    public enum EquationType
    {
        none,
        polynomial,
        power,
        exponential,
        linearSegment,
        step,
        sigmoid,
        constant
    }
}
