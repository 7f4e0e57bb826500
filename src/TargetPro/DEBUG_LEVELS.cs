/*
 * Debug levels ordered Off (0), Normal (1) and High (2), so a numeric comparison can test for at
 * least a given level.
 */
namespace TargetPro
{
    public enum DEBUG_LEVELS
    {
        Off = 0,
        Normal = 1,
        High = 2,
    }
}
