/*
 * Unlock checks by UnlockId and required player levels, including Bureau slot progression; the
 * player check takes either a level number or a mission unlock string.
 */
using System;


namespace PocketShooter
{
	public interface IUnlockService : IService
	{
        event Action UnlockUpdating;

        bool IsUnlocked(UnlockId id);

        int GetRequiredPlayerLevel(UnlockId id);

        int GetRequiredPlayerLevelToUnlockNextBureauSlot();

        int GetAmountOfUnlockedBureauSlots();

        bool IsUnlockedForPlayer(int levelUnlock);

        bool IsUnlockedForPlayer(string missionUnlock);
    }
}
