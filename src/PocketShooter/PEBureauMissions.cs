/*
 * Turns the saved slot list into BureauSlot objects and back. FromJson replaces Slots with one
 * slot per stored entry, and AsJson writes them under the same key in the same order.
 */
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// The bureau mission slots, saved under "bureauSlots" as {id, unlock_at, reward_id,
    /// reward_amount} each.
    /// </summary>
    public class PEBureauMissions
    {
        public const string KEY = "bureauSlots";

        public List<BureauSlot> Slots { get; private set; }

        public PEBureauMissions()
        {
            Slots = new List<BureauSlot>();
        }

        public void FromJson(Dictionary<string, object> raw)
        {
            // Uses the empty list passed to Get as the fallback value. An entry that is not a
            // dictionary makes Cast throw once ToList runs.
            Slots = ((List<object>)raw.Get(KEY, new List<object>()))
                .Cast<Dictionary<string, object>>()
                .Select(json =>
                {
                    var slot = new BureauSlot();
                    slot.FromJson(json);
                    return slot;
                })
                .ToList();
        }

        public Dictionary<string, object> AsJson()
        {
            return new Dictionary<string, object>
            {
                { KEY, Slots.Select(slot => (object)slot.AsJson()).ToList() }
            };
        }
    }
}
