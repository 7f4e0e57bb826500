/*
 * Read-only gear progress: XP against level thresholds, level, slot counts and the stat
 * definition.
 */
namespace PocketShooter
{
    public interface IGearInfo
    {
        int XP { get; }

        int CurrentLevelXp { get; }

        int NextLevelXp { get; }

        int Level { get; }

        int MaxSlots { get; }

        int OccupiedSlots { get; }

        int UnlockedSlots { get; }

        IGearDefinition Stats { get; }
    }
}
