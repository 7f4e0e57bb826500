/*
 * Lists the group ids of a drop pack; Group returns them with empty cells removed.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace PocketShooter {
    [Serializable]
    public class DropPackDefinition : Definition {
        public string[] group;

        public DropPackDefinition() {
            
        }

        public IList<string> Group
        {
            get
            {
                // Builds a new list on every read, so edits to it do not change group.
                return group.Where(s => !string.IsNullOrEmpty(s)).ToList();
            }
        }
    }
}
