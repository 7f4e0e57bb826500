/*
 * Bureau slots with decryption timing: slot lists, a decrypted count, remaining decryption time,
 * future slots and a speed-up Currency cost.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
    public interface IBureauMissionsService : IService
    {
        int DecryptionTimeForPlayerLevelInMinutes { get; }

        /// <summary>
        /// A definition depends on both the slot and a DifficultyModifier.
        /// </summary>
        BureauMissionDefinition GetBureauMissionDefinition(BureauSlot slot, DifficultyModifier difficulty);

        List<BureauSlot> GetBureauSlots();

        int DecryptedSlotsCount { get; }

        TimeSpan GetRemainingDecryptionTime();

        IEnumerable<BureauSlot> GetSlotsInFuture();

        Currency SpeedupCosts();
    }
}
