/*
 * Funnel categories numbered 0 to 3 in declaration order, so reordering changes each name's
 * integer.
 */
namespace PocketShooter
{
    public enum FunnelTypeEnum
    {
        mission,
        story,
        funnel,
        technical
    }
}
