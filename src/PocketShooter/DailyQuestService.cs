/*
 * Daily quest contracts: a monitor, identified by its Type string, answers Notify calls for a
 * quest and trigger, and the service reports active quests, the next update time and whether
 * rewards are claimable.
 */
using System.Collections.Generic;
using System;

namespace PocketShooter
{
    public interface IDailyQuestMonitor
    {
        string Type { get; }

        DailyQuestUpdateResult Notify(string questID, DailyQuestTrigger trigger, string[] args);
    }

    public interface IDailyQuestService : IService
    {
        List<SMDailyQuest> GetActiveQuests();

        DateTime GetNextUpdate();

        bool HasClaimableRewards { get; }
        }
}
