/*
 * Debug output categories and a palette of color names, each enum numbered implicitly from 0 in
 * declaration order.
 */
namespace PocketShooter
{
    public enum PSDebugCategory
    {
        path_finding,
        drops,
        profiler,
        breadcrumb,
        inventory
    }
}

namespace PocketShooter
{
    public enum PSDebugColor
    {
        cyan,
        blue,
        lime,
        orange,
        magenta,
        red,
        teal,
        white,
        yellow
    }
}
