/*
 * Records which story sequences were seen as a bit array indexed by each sequence's Sid, saved as
 * base64 of the packed bytes. FromJson loads that bit form and also sets bits for any IDs listed
 * under "storySequences", then logs every seen sequence. NotYetSeen and SetSequenceSeen look
 * sequences up by string ID in Definitions.StorySequences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    public class PEStorySequences
    {
        private BitArray _seenStories = new BitArray(0);

        public Dictionary<string, object> AsJson()
        {
            var json = new Dictionary<string, object>
            {
                {"stories", EncodedSequences()},
            };

            return json;
        }

        public void FromJson(Dictionary<string, object> raw)
        {
            var json = JSONDict.Wrap(raw);

            {
                var encoded = json.Get<string>("stories");
                if (!string.IsNullOrEmpty(encoded))
                {
                    var bytes = Convert.FromBase64String(encoded);
                    // A BitArray built from bytes has eight bits per byte, so padding bits come
                    // back as extra unset positions, which NotYetSeen treats as unseen.
                    _seenStories = new BitArray(bytes);
                }
            }


            var stories = json.Get<List<string>>("storySequences");
            if (stories != null)
            {
                foreach (var story in stories)
                {
                    SetSequenceSeen(story);
                }
            }

            for (var i = 0; i < _seenStories.Length; i++)
            {
                if (_seenStories.Get(i))
                {
                    // First throws InvalidOperationException if a set bit has no sequence with
                    // that Sid.
                    PSDebug.Log("Seen Story: {0}", Definitions.StorySequences.All.First(s => s.Sid == i).ID());
                }
            }

        }

        public bool NotYetSeen(string id)
        {
            // An unknown id throws KeyNotFoundException from the dictionary lookup.
            var seq = Definitions.StorySequences.AllDictionary[id];
            var index = seq.Sid;
            // Indices past the end of the array count as not seen.
            return index >= _seenStories.Length || !_seenStories.Get(index);
        }

        public void SetSequenceSeen(string id)
        {
            var seq = Definitions.StorySequences.AllDictionary[id];
            var index = seq.Sid;

            if (index >= _seenStories.Length)
            {
                // Growing the array to Sid + 1 adds unset bits for the new positions.
                _seenStories.Length = seq.Sid + 1;
            }

            _seenStories.Set(seq.Sid, true);
        }

        private string EncodedSequences()
        {
            if (_seenStories.Length == 0)
            {
                return string.Empty;
            }

            // Example: 11 bits give 1 full byte plus 1 for the leftover bits, so 2 bytes.
            var byteCount = _seenStories.Length / 8;
            var missingBits = _seenStories.Length % 8 == 0 ? 0 : 1;
            var encoded = new byte[byteCount + missingBits];
            // CopyTo packs bit i into byte i / 8 at bit i % 8, lowest bit first.
            _seenStories.CopyTo(encoded, 0);
            return Convert.ToBase64String(encoded);

        }
    }
}
