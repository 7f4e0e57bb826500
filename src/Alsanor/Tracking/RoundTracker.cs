/*
 * StartLifecycle must run first, because both track methods drop their call with an error until it
 * has loaded the state. It rebuilds the per-level try counts from the saved list, and
 * TrackStartOfRound raises them, marks the round in progress and saves. TrackEndOfRound clears
 * that mark and saves again. Save flattens the dictionary back into the list and writes the file.
 */
using System.Collections.Generic;
using System.IO;
using Alsanor.Threadsafe;
using Alsanor.Tracking.Constants;
using Alsanor.Tracking.Tools;

namespace Alsanor.Tracking
{
    /// <summary>
    /// Tracks the start and end of rounds with the level, the round's try number for that level and
    /// its length in seconds. The tries per level and the round in progress are kept in a file, so
    /// a round that was started but never ended (the app was killed) is sent as lost by the next
    /// StartLifecycle.
    /// </summary>
    public class RoundTracker
    {
        private const string PERSISTENT_DATA_FILENAME = "rounds";

        public enum RoundOutcome
        {
            RoundLost,
            RoundWon,
        }

        private readonly TrackingCore _trackingCore;
        private PersistentData<RoundState> _roundState;
        /// <summary>
        /// Try counts per level number. This dictionary is what counts at run time; Save copies it
        /// into the saved list.
        /// </summary>
        private readonly Dictionary<int, LevelData> _levels = new Dictionary<int, LevelData>();

        public RoundTracker(TrackingCore trackingCore)
        {
            _trackingCore = trackingCore;
        }

        public void StartLifecycle(string persistentDataPath)
        {
            _roundState = new PersistentData<RoundState>(Path.Combine(persistentDataPath, PERSISTENT_DATA_FILENAME));
            _roundState.Load();

            _levels.Clear();
            // The list index is the level, so [2, 0, 5] gives level 0 two tries and level 2 five.
            for (var level = 0; level < _roundState.data.roundTries.Count; level++)
            {
                GetLevelData(level).roundTries = _roundState.data.roundTries[level];
            }

            if (_roundState.data.roundInProgress)
            {
                Log.Info("ROUND TRACKER : UNFINISHED ROUND FOUND => TRACKED AS LOST");
                // The round still counts as in progress for its own level, so the duration runs
                // from the saved start time to now, across the time the app was not running.
                TrackEndOfRound(_roundState.data.level, _roundState.data.levelName, 0, RoundOutcome.RoundLost, null);
            }
        }

        public void TrackStartOfRound(int level, string levelName, Dictionary<string, object> data)
        {
            if (_roundState == null)
            {
                Log.Error("ROUND TRACKER : TRACK START OF ROUND BEFORE START LIFECYCLE");
                return;
            }

            var levelData = GetLevelData(level);
            // Counted before the parameters are added, so the first round of a level is sent as
            // try 1.
            levelData.roundTries++;

            _roundState.data.roundInProgress = true;
            _roundState.data.level = level;
            _roundState.data.levelName = levelName;
            _roundState.data.startTime = Time.EpochTime();
            // Saved before the call is sent, so a kill after this point still finds the round in
            // progress on the next StartLifecycle.
            Save();

            data = AddRoundParameters(data, level, levelName);
            _trackingCore.Track(CallId.ROUND_START, data);
        }

        public void TrackEndOfRound(int level, string levelName, int score, RoundOutcome outcome, Dictionary<string, object> data)
        {
            if (_roundState == null)
            {
                Log.Error("ROUND TRACKER : TRACK END OF ROUND BEFORE START LIFECYCLE");
                return;
            }

            data = AddRoundParameters(data, level, levelName);
            data["score"] = score;
            data["outcome"] = outcome == RoundOutcome.RoundWon ? "won" : "lost";
            // A duration is sent only when the ended level is the one started; the cast drops the
            // fraction, so 12.9 seconds is sent as 12.
            if (_roundState.data.roundInProgress && _roundState.data.level == level)
            {
                data["duration"] = (long) (Time.EpochTime() - _roundState.data.startTime);
            }

            _roundState.data.roundInProgress = false;
            Save();

            _trackingCore.Track(CallId.ROUND_END, data);
        }

        private Dictionary<string, object> AddRoundParameters(Dictionary<string, object> data, int level, string levelName)
        {
            if (data == null)
            {
                data = new Dictionary<string, object>();
            }

            data["level"] = level;
            data["level_name"] = levelName;
            // A level with no start yet gets an entry with 0 tries here, so an end without a start
            // sends try 0.
            data["try"] = GetLevelData(level).roundTries;
            return data;
        }

        private LevelData GetLevelData(int level)
        {
            LevelData levelData;
            if (!_levels.TryGetValue(level, out levelData))
            {
                levelData = new LevelData();
                _levels[level] = levelData;
            }

            return levelData;
        }

        private void Save()
        {
            var tries = _roundState.data.roundTries;
            tries.Clear();
            foreach (var entry in _levels)
            {
                // Negative levels cannot be list indexes, so their tries are not saved and start
                // again from 0 after the next load.
                if (entry.Key < 0)
                {
                    continue;
                }

                // Pads with zeros so each index matches its level: tries for levels 0 and 3 give
                // [a, 0, 0, b].
                while (tries.Count <= entry.Key)
                {
                    tries.Add(0);
                }

                tries[entry.Key] = entry.Value.roundTries;
            }

            _roundState.Write();
        }

        /// <summary>
        /// What the round tracker keeps on disk. Public only because the XML serializer needs it.
        /// </summary>
        public class RoundState
        {
            public List<int> roundTries = new List<int>();
            public bool roundInProgress;
            public int level;
            public string levelName;
            public double startTime;
        }
    }
}
