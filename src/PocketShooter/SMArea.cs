using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// An area with the player's progress in it, built by MissionService. The mission lists are
    /// empty for a locked area.
    /// </summary>
    public class SMArea
    {
        private readonly MissionDefinitionBase _selectedMission;
        private readonly List<string> _availableMissionIDs;
        private readonly List<string> _completedMissionIDs;

        /// <summary>
        /// selectedMission may be null; then the first enabled story mission is selected.
        /// availableMissionIDs are the playable missions not yet completed. unlockedByMedals,
        /// completed and completedByMedals are not kept, as nothing reads them from the model.
        /// </summary>
        public SMArea(AreaDefinition definition, MissionDefinitionBase selectedMission, bool unlocked, bool unlockedByMedals,
            bool completed, bool completedByMedals, List<string> availableMissionIDs, List<string> completedMissionIDs)
        {
            Definition = definition;
            IsUnlocked = unlocked;
            _selectedMission = selectedMission;
            _availableMissionIDs = availableMissionIDs;
            _completedMissionIDs = completedMissionIDs;
        }

        public AreaDefinition Definition { get; private set; }

        public bool IsUnlocked { get; private set; }

        /// <summary>
        /// Completed missions stay enabled so they can be replayed; a mission hidden by a mission
        /// link, or in a locked area, is not.
        /// </summary>
        public bool IsMissionEnabled(string missionID)
        {
            return _availableMissionIDs.Contains(missionID) || _completedMissionIDs.Contains(missionID);
        }

        /// <summary>
        /// The first story mission not yet completed; in a cleared area the last enabled one.
        /// </summary>
        public Option<MissionDefinition> FirstEnabledStoryMission
        {
            get
            {
                return Definition.StoryMissions.FirstOrDefault(m => _availableMissionIDs.Contains(m.ID()))
                    ?? Definition.StoryMissions.LastOrDefault(m => IsMissionEnabled(m.ID()));
            }
        }

        public Option<MissionDefinitionBase> SelectedMission
        {
            get { return _selectedMission ?? FirstEnabledStoryMission.Value; }
        }
    }
}
