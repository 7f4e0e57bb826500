/*
 * Tracks up to MAX_QUESTS daily quests, each with a slot, quest id, rarity and progress value,
 * along with a next-update value. PEDailyQuests owns the list of PEDailyQuestState entries and
 * checks that slots and ids are unique when a quest is added. It saves and loads everything nested
 * under a "dailyQuests" key, with each quest state turning itself into a small dictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    public class PEDailyQuestState
    {
        public int              Slot;
        public string           QuestID;
        public PEDailyQuestRarity Rarity;
        /// <summary>
        /// Progress toward the quest: AddQuest leaves it at zero and SetValue replaces it.
        /// </summary>
        public int              Value;

        public PEDailyQuestState()
        {
        }

        public PEDailyQuestState(JSONDict json)
        {
            QuestID = json.Get<string>("id");
            Slot    = json.Get<int>("slot");
            Value   = json.Get<int>("val");
            Rarity  = json.Get<PEDailyQuestRarity>("rarity");
        }

        public Dictionary<string, object> AsJson()
        {
            var result = new Dictionary<string, object>();

            result.Add("id",     QuestID);
            result.Add("slot",   Slot);
            result.Add("val",    Value);
            // Rarity is saved as its integer value.
            result.Add("rarity", (int)Rarity);

            return result;
        }
    }

    public class PEDailyQuests
    {
        public const int MAX_QUESTS = 3;

        List<PEDailyQuestState> _state;
        /// <summary>
        /// Saved under "next" and read back as a long; nothing here compares it with a clock.
        /// </summary>
        public long  NextUpdate;

        //
        // life cycle
        //

        public PEDailyQuests()
        {
            _state = new List<PEDailyQuestState>();
        }

        public Dictionary<string, object>AsJson()
        {
            var values = new Dictionary<string, object>();
            values.Add("state", _state.Select(questState => questState.AsJson()).ToList());
            values.Add("next",  NextUpdate);

            return new Dictionary<string, object>() { {"dailyQuests", values} };
        }

        ///
        /// Creates the state for the quests from the given JSON
        ///
        public void FromJson(Dictionary<string, object>rawJson)
        {
            var json = JSONDict.Wrap(rawJson);
            // Missing state falls back to an empty list, so later lookups never run on null.
            _state     = json.Get<List<PEDailyQuestState>>("dailyQuests", "state") ?? new List<PEDailyQuestState>();
            NextUpdate = json.Get<long>("dailyQuests", "next");
        }

        //
        // public
        //

        ///
        /// Returns the state for the currently active quests
        ///
        public List<PEDailyQuestState> CurrentQuests {
            get {
                // Returns the live list, so any changes a caller makes alter the saved state.
                return _state;
            }
        }

        ///
        /// Adds a new quest
        ///
        public PEDailyQuestState AddQuest(int slot, string questID, PEDailyQuestRarity rarity)
        {
            // All three checks must pass: a new quest needs an unused id, a free slot and fewer
            // than MAX_QUESTS entries.
            PSAssert.Validate( GetStateForQuest(questID) == null, "Attempt to create duplicate quest: {0}", questID );
            PSAssert.Validate( GetStateForSlot(slot) == null,  "Attempt to create quest in occupied slot: {0}",  slot );
            PSAssert.Validate( _state.Count < MAX_QUESTS, "Quest limit reached" );

            var newState = new PEDailyQuestState{ Slot = slot, QuestID = questID, Rarity = rarity};
            _state.Add(newState);
            return newState;
        }

        ///
        /// Returns the state object for a certain quest. NULL if not present
        ///
        public PEDailyQuestState GetStateForQuest(string questID)
        {
            return _state.FirstOrDefault(state => state.QuestID == questID);
        }

        public bool HasStateForSlot(int slot)
        {
            return _state.Any(state => state.Slot == slot);
        }

        ///
        /// Returns the state object for a certain slot. NULL if not present
        ///
        public PEDailyQuestState GetStateForSlot(int slot)
        {
            return _state.FirstOrDefault(state => state.Slot == slot);
        }

        ///
        /// Updates the current state of a quest
        ///
        public void SetValue(string questID, int value)
        {
            var state = GetStateForQuest(questID);
            // Asserts that the quest exists before writing its value.
            PSAssert.IsNotNull(state, "State not found: {0}", questID);

            state.Value = value;
        }

        public void ResetValue(int slot)
        {
            // Removes the quest in this slot entirely rather than zeroing its value, which frees
            // the slot for AddQuest.
            _state.RemoveAll(state => state.Slot == slot);
        }
    }
}
