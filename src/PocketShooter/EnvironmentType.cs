/*
 * Names the environments from editor to production, numbered 0 to 4 in declaration order.
 */
#pragma warning disable 661, 660

namespace PocketShooter
{
    public enum EnvironmentType
    {
        editor,
        design,
        development,
        staging,
        production,
    }
}
