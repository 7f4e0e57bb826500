/*
 * Tracks a tournament round of matches as a bit array with one bit per match, where true means
 * won, along with whether loot was collected, the last enemy level and best times. StartNewMatch
 * appends an unset bit, and SaveMatch then sets that last bit from the result, so the two calls
 * must come in that order. Once the round holds LOOT_AFTER_MATCHES_PLAYED matches, the next
 * StartNewMatch starts a new round of one and resets Collected. The history is saved as base64 of
 * a single byte together with the match count.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PocketShooter
{
    public class PETournament
    {
        /// <summary>
        /// The match history is packed into one byte, so it fits only while this stays at most 8.
        /// </summary>
        public static int LOOT_AFTER_MATCHES_PLAYED = 5;

        public static string KEY_ENEMY_LEVEL = "enemyLevel";
        public static string KEY_MATCHES_PLAYED = "matches";
        public static string KEY_MATCH_COUNT = "matchCount";
        public static string KEY_COLLECTED = "collected";

        public static string KEY_TIMES = "times";

        private BitArray _matchesPlayed = new BitArray(0);
        private PEMatchTimes _times = new PEMatchTimes();

        public bool Collected
        {
            get;
            set;
        }

        public int LastMatchEnemyLevel
        {
            get;
            private set;
        }

        public BitArray MatchesPlayed
        {
            get { return _matchesPlayed; }
        }

        public bool ShouldHaveBeenCollected
        {
            get {
                // True once the round is full and loot has not been marked as collected.
                return _matchesPlayed.Length >= LOOT_AFTER_MATCHES_PLAYED && !Collected;
            }
        }

        public int MatchesPlayedCount
        {
            get { return _matchesPlayed.Length; }
        }

        public int WonMatchesCount
        {
            get
            {
                var total = 0;
                for (var i = 0; i < _matchesPlayed.Length; i++) {
                    if (_matchesPlayed[i]) total++;
                }
                return total;
            }
        }

        public int LostMatchesCount
        {
            get { return MatchesPlayedCount - WonMatchesCount; }
        }

        public void Clear()
        {
            // Clear leaves the best times in _times untouched.
            _matchesPlayed = new BitArray(0);
            LastMatchEnemyLevel = 0;
            Collected = false;
        }

        public void StartNewMatch(int enemyLevel)
        {
            var playedCount = _matchesPlayed.Length;

            // With the limit 5, matches 1 to 5 extend the round; the sixth start replaces the
            // history with a new round.
            if (playedCount < LOOT_AFTER_MATCHES_PLAYED)
            {
                LastMatchEnemyLevel = enemyLevel;
                _matchesPlayed.Length = playedCount + 1;
                // The new bit starts false, so an unfinished match counts as lost until SaveMatch
                // sets it.
                _matchesPlayed.Set(playedCount, false);
            }
            else
            {

                if (!Collected)
                {
                    PSDebug.LogError("Player was not awarded loot after 5 matches");

                }

                Collected = false;

                LastMatchEnemyLevel = enemyLevel;
                _matchesPlayed = new BitArray(1);
                _matchesPlayed.Set(0, false);
            }
        }

        public void SaveMatch(SMMatch match)
        {
            if (_matchesPlayed.Length < 1)
            {
                PSDebug.LogError("Trying to finish a match that was never started!");
                return;
            }

            // Sets the latest match's bit; only the Won state gives true, every other state gives
            // false.
            _matchesPlayed.Set(_matchesPlayed.Length-1, match.State == TournamentGameState.Won);

            // Times are recorded only for Won or Lost matches; any other state skips AddTime.
            if (match.State == TournamentGameState.Won || match.State == TournamentGameState.Lost)
            {
                AddTime(match.MissionID, match.EnemyLevel, match.MyTime);
            }
        }

        public void AddTime(string missionID, int enemyLevel, TimeSpan newTime)
        {
            _times.AddTime(missionID, enemyLevel, newTime);
        }

        public Option<TimeSpan> GetBestTime(string missionID, int enemyLevel)
        {
            return _times.GetTime(missionID, enemyLevel);
        }

        public Dictionary<string, object> AsJson()
        {
            var json = new Dictionary<string, object>
            {
                { KEY_ENEMY_LEVEL, LastMatchEnemyLevel },
                { KEY_MATCHES_PLAYED, EncodeHistory() },
                { KEY_MATCH_COUNT, MatchesPlayed.Length },
                { KEY_COLLECTED, Collected },
                { KEY_TIMES, _times.ToJSON() }
            };

            return json;
        }

        private string EncodeHistory()
        {
            if (_matchesPlayed.Length == 0)
            {
                return string.Empty;
            }

            // One byte holds eight bits; BitArray.CopyTo throws ArgumentException if the history
            // has more bits than the array can take.
            var encoded = new byte[1];
            _matchesPlayed.CopyTo(encoded, 0);
            return Convert.ToBase64String(encoded);

        }

        public void FromJson(Dictionary<string, object> rawData)
        {
            var json = JSONDict.Wrap(rawData);

            LastMatchEnemyLevel = json.Get<int>( KEY_ENEMY_LEVEL);
            var matchCount = json.Get<int>(KEY_MATCH_COUNT);

            var historyString = json.Get<string>(KEY_MATCHES_PLAYED);
            Collected = json.Get<bool>(KEY_COLLECTED);

            if (string.IsNullOrEmpty(historyString))
            {
                _matchesPlayed = new BitArray(0);
            }
            else
            {
                var encoded = Convert.FromBase64String(historyString);
                _matchesPlayed = new BitArray(encoded);
                // The decoded byte gives eight bits, trimmed to the saved count: count 3 with byte
                // 0b101 gives won, lost, won.
                _matchesPlayed.Length = matchCount;
            }

            // A missing times list becomes an empty PEMatchTimes through its null default.
            _times = new PEMatchTimes(json.Get<List<string>>(KEY_TIMES));
        }
    }
}
