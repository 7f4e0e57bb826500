/*
 * Contract for anything that reports an aim quality as a string.
 */
namespace PocketShooter
{
    public interface IAimDefinition
    {
        string AimQuality();
    }
}
