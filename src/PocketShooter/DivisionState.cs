/*
 * An enum with two values; Promotion, at zero, is the default.
 */
namespace PocketShooter
{
    public enum DivisionState
    {
        Promotion,
        Demotion
    }
}
