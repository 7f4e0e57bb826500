/*
 * Describes one area from its config row: localized title and text, parallel teaser arrays, unlock
 * numbers, the owning continent and mission lists held as plain fields. AreaID turns the area
 * string into a cached AreaID, and both mission lookups read StoryMissions only.
 */
using System;
using System.Collections.Generic;
namespace PocketShooter {
    [Serializable]
    public class AreaDefinition : Definition {
        public ContinentDefinition ContinentDefinition;
        /// <summary>
        /// The pattern is the same split that AreaID makes: leading non-digits, then digits.
        /// </summary>
        [MustMatchRegex(@"(\D*)(\d*)")]
        public string area;
        [MustCrossCheckWith(IdType.Continent, true)]
        public string continent;
        [MustNotBeNullOrEmptyString]
        public string locale_desc;
        [MustNotBeNullOrEmptyString]
        public string locale_title;
        public string[] teaser_image;
        public string[] teaser_label;
        public string[] teaser_tooltip;
        public bool available;
        public int perk_level;
        public int medals_required;
        public List<MissionDefinition> AllValidMissions;
        public List<MissionDefinition> StoryMissions;
        public List<MissionDefinition> RequiredMissions;

        public AreaDefinition() {}
        private AreaID _areaID;

        public AreaID AreaID {
            // Parsed once from area on first read, so "a3" gives prefix "a" and index 3; later
            // changes to area are not picked up.
            get { return _areaID ?? (_areaID = new AreaID(area)); }
        }

        public MissionDefinition GetFirstStoryMission()
        {
            // An empty list is logged and gives null.
            if (StoryMissions.Count == 0)
            {
                UnityEngine.Debug.LogError("No Story Missions exist for area: "+ID()+". Please check configs.");
                return null;
            }
            return StoryMissions[0];
        }

        public MissionDefinition GetMissionByCode(string missionCode)
        {
            // Returns the first story mission whose mission code equals missionCode, or null if
            // none does.
            return StoryMissions.Find(m => m.mission == missionCode);
        }
    
    }
}
