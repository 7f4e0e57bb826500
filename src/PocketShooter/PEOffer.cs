/*
 * Records one offer by id, group, creation time and state, and converts it to and from a JSON
 * dictionary, saving State as its integer value.
 */
using System.Collections.Generic;

namespace PocketShooter
{
    public class PEOffer {

        public string ID;
        public string Group;
        public int CreatedAt;
        
        public PEOfferState State;
        
        /// <summary>
        /// State is left at its enum default until Expire or FromJson sets it.
        /// </summary>
        public PEOffer(string id, string group, int createdAt) {
            this.ID = id;
            this.Group = group;
            this.CreatedAt = createdAt;
        }

        public PEOffer(Dictionary<string, object> json) {
            FromJson(json);
        }

        public void Expire() {
            // Expiring only changes State; the id, group and creation time are kept and still
            // saved.
            State = PEOfferState.Expired;
        }

        public void FromJson(Dictionary<string, object> json)
        {
            var wrap      = JSONDict.Wrap(json);
            ID            = wrap.Get<string>("id");
            State         = wrap.Get<PEOfferState>("state");
            Group         = wrap.Get<string>("group");
            CreatedAt     = wrap.Get<int>("createdAt");
        }
            
        //
        // public
        //
        public Dictionary<string, object> AsJson()
        {
            var result = new Dictionary<string, object>();
            result.Add("id", ID);
            result.Add("group", Group);
            result.Add("state", (int)State);
            result.Add("createdAt", CreatedAt);
            return result;
        }

        public override string ToString()
        {
            return string.Format("[PEOffer {0}]", ID);
        }
    }
}
