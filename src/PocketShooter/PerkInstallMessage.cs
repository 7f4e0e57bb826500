/*
 * Outcomes of a perk install check: CanAdd (0) or one of four other conditions.
 */
namespace PocketShooter
{
    public enum PerkInstallMessage
    {
        CanAdd,
        AllSlotsAreOccupied,
        IsAlreadyAdded,
        IsDifferentCategory,
        ExceedsInstallPoints
    }
}
