using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// Tells which features are unlocked, from the unlocks table: a feature is unlocked once its
    /// mission is complete (when it names one) and the player has reached its level.
    /// </summary>
    public class UnlockService : AbstractService, IUnlockService
    {
        static readonly UnlockId[] BureauSlots =
        {
            UnlockId.bureau_slot_1, UnlockId.bureau_slot_2, UnlockId.bureau_slot_3, UnlockId.bureau_slot_4,
            UnlockId.bureau_slot_5, UnlockId.bureau_slot_6, UnlockId.bureau_slot_7
        };

        /// <summary>
        /// Raised when a story mission is completed or the player changes.
        /// </summary>
        public event Action UnlockUpdating = delegate {};

        /// <summary>
        /// The unlocked features with a celebration (priority above 0) not yet shown.
        /// </summary>
        public IEnumerable<UnlockDefinition> UnlockDefinitionsForCelebrations
        {
            get
            {
                return Definitions.Unlocks.All.Where(unlock => unlock.CelebrationPriority > 0
                    && IsUnlocked(unlock)
                    && Persistency.PeUnlockCelebrations.NotYetSeen(unlock.id));
            }
        }

        public override void Start()
        {
            ServiceLocator.Get<IMissionService>().CompletedStoryMission += RaiseUnlockUpdating;
            ServiceLocator.Get<IPlayerService>().PlayerChanged += RaiseUnlockUpdating;
        }

        public bool IsUnlocked(UnlockId id)
        {
            return IsUnlocked(GetDefinition(id));
        }

        public int GetRequiredPlayerLevel(UnlockId id)
        {
            return GetDefinition(id).PlayerLevel;
        }

        /// <summary>
        /// 0 once every bureau slot is unlocked.
        /// </summary>
        public int GetRequiredPlayerLevelToUnlockNextBureauSlot()
        {
            return BureauSlots.Where(slot => !IsUnlocked(slot)).Select(GetRequiredPlayerLevel).FirstOrDefault();
        }

        public int GetAmountOfUnlockedBureauSlots()
        {
            return BureauSlots.Count(IsUnlocked);
        }

        public bool IsUnlockedForPlayer(int levelUnlock)
        {
            return ServiceLocator.Get<IPlayerService>().Player.Level >= levelUnlock;
        }

        /// <summary>
        /// An empty mission id is unlocked.
        /// </summary>
        public bool IsUnlockedForPlayer(string missionUnlock)
        {
            return string.IsNullOrEmpty(missionUnlock) || ServiceLocator.Get<IMissionService>().IsMissionComplete(missionUnlock);
        }

        bool IsUnlocked(UnlockDefinition unlock)
        {
            return IsUnlockedForPlayer(unlock.MissionFinished) && IsUnlockedForPlayer(unlock.PlayerLevel);
        }

        static UnlockDefinition GetDefinition(UnlockId id)
        {
            return Definitions.Unlocks.GetByID(EnumCache<UnlockId>.ToString(id));
        }

        void RaiseUnlockUpdating()
        {
            UnlockUpdating();
        }
    }
}
