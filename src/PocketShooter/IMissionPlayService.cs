/*
 * Mission in play: its model, death count, revive cost, highest combo coin modifier and a
 * MissionFinished event.
 */
using System;


namespace PocketShooter
{
    public interface IMissionPlayService : IService
    {
        event Action<SMMissionPlayModel> MissionFinished;

        SMMissionPlayModel MissionPlayModel { get; }

        int GetTimesDied();

        Currency ReviveCost();
        float HighestComboCoinModifier { get; }
    }
}
