/*
 * Map and mission selection: continent and area selection, area status, completion checks, the
 * selected mission, teaser images and per-level config. Events report finished story missions and
 * selection changes.
 */
using System.Collections.Generic;
using System;

namespace PocketShooter
{
    public interface IMissionService : IService
    {
        event Action CompletedStoryMission;
        event Action MissionSelectionChanged;

        MissionDefinition GetHighestLevelMission();
        ContinentDefinition SelectedContinent { get; }
        void SelectPrevContinent();
        void SelectNextContinent();
        void SelectContinent(ContinentDefinition continentDef);
        SMArea CurrentArea { get; }
        void SelectArea(AreaDefinition areaDefinition);
        AreaStatus GetAreaStatus(AreaDefinition areaDefinition);

        bool IsMissionComplete(string missionId);

        void SetSelectedMission(MissionDefinitionBase mission);

        MissionDefinitionBase GetSelectedMission();

        string GetTeaserImageForMission(MissionDefinitionBase mission);

        SMArea LastUnlockedArea { get; }
        SMArea LastAvailableArea { get; }
        /// <summary>
        /// An Option, so there may be no enabled mission.
        /// </summary>
        Option<MissionID> FirstEnabledMissionID { get; }

        IEnumerable<SMArea> GetOneRaidMissionPerType();
        /// <summary>
        /// Config comes back as a string-keyed object dictionary for the given mission and level
        /// name.
        /// </summary>
        Dictionary<string, object> GetLevelConfig(MissionDefinitionBase missionDefinition, string levelName);
    }
}
