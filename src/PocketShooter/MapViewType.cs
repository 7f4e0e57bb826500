/*
 * Map views: world, continent and area, numbered 0 to 2.
 */
namespace PocketShooter
{
    public enum MapViewType
    {
        world,
        continent,
        area
    }
}
