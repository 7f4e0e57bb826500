/*
 * Tracks completed story missions, the last completed area and each mission's best medals and
 * score. Scores are saved as "medals:score" strings and read back through
 * PEStoryMissionHighScore.Parse. SetScore overwrites a mission's record, while MergeScore keeps
 * the higher value of each field on its own.
 */
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// Immutable pair of medals and score; medals are capped at
    /// MissionService.MAX_STARS_PER_MISSION by the constructor.
    /// </summary>
    public struct PEStoryMissionHighScore
    {
        public PEStoryMissionHighScore(int medals, int score) : this()
        {
            // With a cap of 3, passing 5 medals stores 3; Parse and Merge go through this
            // constructor, so the cap holds for them too.
            Medals = System.Math.Min(MissionService.MAX_STARS_PER_MISSION, medals);
            Score = score;
        }

        public int Medals { get; private set; }
        public int Score { get; private set; }

        public static PEStoryMissionHighScore Parse(string str)
        {
            // Expects "medals:score"; a string without a colon throws IndexOutOfRangeException,
            // non-numeric parts throw FormatException, and parts after the second are ignored.
            var strs = str.Split(':');
            return new PEStoryMissionHighScore(int.Parse(strs[0]), int.Parse(strs[1]));
        }

        public PEStoryMissionHighScore Merge(int medals, int score)
        {
            // Each field is merged on its own: 2:500 merged with (3, 400) gives 3:500, which may
            // not match any single run.
            return new PEStoryMissionHighScore(System.Math.Max(Medals, medals), System.Math.Max(Score, score));
        }

        public string AsString()
        {
            return string.Format("{0}:{1}", Medals, Score);
        }
    }

    public class PEStoryMissions
    {
        public List<MissionID> CompletedStoryMissions = new List<MissionID>();
        public AreaID LastCompletedArea = null;

        private Dictionary<MissionID, PEStoryMissionHighScore> _scoreStoryMissions =
            new Dictionary<MissionID, PEStoryMissionHighScore>();

        public Dictionary<string, object> AsJson()
        {
            var json =
                new Dictionary<string, object>
                {
                    { "missions", CompletedStoryMissions.Select(mid => mid.ToString()).ToArray()},
                    { "scores", _scoreStoryMissions.ToDictionary(kv => kv.Key, kv => kv.Value.AsString())}
                };

            if (LastCompletedArea != null)
            {
                // completed_area is written only when an area is set.
                json["completed_area"] = LastCompletedArea.ToString();
            }

            return json;
        }

        public void FromJson(Dictionary<string, object> json)
        {
            var wrapped = JSONDict.Wrap(json);

            var comMissions = wrapped.Get<List<string>>("missions");
            if (comMissions != null)
            {
                // FromJson replaces the lists and dictionary outright instead of adding to what is
                // already loaded.
                CompletedStoryMissions = comMissions.Select(id => new MissionID(id)).ToList();
            }
            else
            {
                CompletedStoryMissions = new List<MissionID>();
            }
            LastCompletedArea = wrapped.Get<AreaID>("completed_area");

            var scoresJson = wrapped.Get<Dictionary<string, object>>("scores");
            if (scoresJson != null)
            {
                // Each score value must be a string, or the cast throws InvalidCastException.
                _scoreStoryMissions = scoresJson.ToDictionary(kv => new MissionID(kv.Key), kv => PEStoryMissionHighScore.Parse((string)kv.Value));
            }
            else
            {
                _scoreStoryMissions = new Dictionary<MissionID, PEStoryMissionHighScore>();
            }
        }

        public void SetScore(MissionDefinition mission, int medals, int score)
        {
            _scoreStoryMissions[mission.MissionID] = new PEStoryMissionHighScore(medals, score);
        }

        public void MergeScore(MissionDefinition mission, int medals, int score)
        {
            // MergeScore keeps the better of the stored record and the new result, unlike
            // SetScore, which overwrites it.
            _scoreStoryMissions[mission.MissionID] =
                _scoreStoryMissions.Get(mission.MissionID).Merge(medals, score);
        }

        public PEStoryMissionHighScore GetScore(MissionDefinition mission)
        {
            return _scoreStoryMissions.Get(mission.MissionID);
        }
    }
}
