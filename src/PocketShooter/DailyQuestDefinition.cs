/*
 * Describes a daily quest template: type, visibility, one value per rarity, a weighting, quest
 * params and an unlock_story_mission id. Params and UnlockStoryMissionID are derived from the raw
 * columns on first read and cached, and ValueForRarity picks the x_ value that matches a rarity.
 */
using System;
using System.Linq;

namespace PocketShooter
{
    [Serializable]
    public class DailyQuestDefinition : Definition
    {
        [MustBeValidEnum(typeof(DailyQuestType))]
        public string type;

        public bool hidden;
        public int x_common;
        public int x_uncommon;
        public int x_rare;
        public int x_legendary;
        public int weighting;
        public string[] param;
        /// <summary>
        /// Cache for Params; it is filled once, so later edits to param are not reflected.
        /// </summary>
        string[] _filteredParams;

        [MustBeConvertibleTo(typeof(MissionID), true)]
        public string unlock_story_mission;

        public string description;
        public string title;

        MissionID _unlockStoryMissionID;

        public DailyQuestDefinition()
        {
        }

        public string[] Params
        {
            get
            {
                if (_filteredParams == null)
                {
                    // Drops null and empty cells, so {"a", "", "b"} gives {"a", "b"} and later
                    // entries shift to lower indices.
                    _filteredParams = param.Where(p => !string.IsNullOrEmpty(p)).ToArray();
                }

                return _filteredParams;
            }
        }

        public MissionID UnlockStoryMissionID {
            get {
                // Built once from unlock_story_mission and reused afterwards.
                return _unlockStoryMissionID ?? (_unlockStoryMissionID = new MissionID(unlock_story_mission));
            }
        }

        public int ValueForRarity(PEDailyQuestRarity rarity)
        {
            switch (rarity)
            {
                case PEDailyQuestRarity.common:
                    return x_common;
                case PEDailyQuestRarity.uncommon:
                    return x_uncommon;
                case PEDailyQuestRarity.rare:
                    return x_rare;
                case PEDailyQuestRarity.legendary:
                    return x_legendary;
                default:
                    // Any other rarity value, such as a number cast to the enum, throws.
                    throw new NotImplementedException("Unknown rarity: " + rarity);
            }
        }

    }
}
