/*
 * Keeps best match times as strings of the form missionID-enemyLevel-duration in a
 * most-recently-used list. Every lookup moves the matching entry to the front, and AddTime relies
 * on that to overwrite index 0 right after GetTime. ToJSON returns only the first twenty entries,
 * so the least recently used ones are left out of the saved data.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
    public class PEMatchTimes
    {
        private const int MAX_ENTRIES = 20;

        private readonly List<string> _entries;

        public PEMatchTimes(List<string> entries = null)
        {
            _entries = entries ?? new List<string>();
        }

        private static string CreateKey(string missionID, int enemyLevel)
        {
            // The trailing dash ends the prefix: mission "m1" at level 3 gives "m1-3-", which
            // StartsWith will not match against an entry starting "m1-30-".
            return missionID + '-' + enemyLevel + '-';
        }

        public void AddTime(string missionID, int enemyLevel, TimeSpan newTime)
        {
            var key = CreateKey(missionID, enemyLevel);

            // GetTime moves a found entry to index 0, so the second branch's write to _entries[0]
            // replaces exactly that entry, and only when the new time is faster.
            GetTime(key).Match(
                () =>
                {
                    // A first time for this key goes to the front, where the most recently used
                    // entries sit.
                    _entries.Insert(0, key + TournamentService.ServerDurationFromTimespan(newTime));
                },
                oldTime =>
                {
                    if (oldTime > newTime)
                        _entries[0] = key + TournamentService.ServerDurationFromTimespan(newTime);
                });
        }

        public Option<TimeSpan> GetTime(string missionID, int enemyLevel)
        {
            return GetTime(CreateKey(missionID, enemyLevel));
        }

        public List<string> ToJSON()
        {
            if (_entries.Count <= MAX_ENTRIES)
                return _entries;

            // The front entries are the most recently used; with twenty or fewer, the live list
            // itself is returned rather than a new one.
            return _entries.GetRange(0, MAX_ENTRIES);
        }

        private Option<TimeSpan> GetTime(string key)
        {
            var index = _entries.FindIndex(entry => entry.StartsWith(key));

            if (index >= 0)
            {
                var entry = _entries[index];
                // The text after the key is parsed as an integer server duration; a non-numeric
                // suffix makes int.Parse throw FormatException.
                var time = TournamentService.TimespanFromServerDuration(int.Parse(entry.Substring(key.Length)));
                // Even a plain read reorders the list, moving the hit to the front.
                _entries.RemoveAt(index);
                _entries.Insert(0, entry);
                return time;
            }
            else
                return Option.None;
        }
    }
}
