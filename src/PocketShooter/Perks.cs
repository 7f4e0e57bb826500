using System;

namespace PocketShooter
{
    [Serializable]
    public class Perks : DefinitionsRegistry<PerkDefinition>
    {
        /// <summary>
        /// The perk whose sid column is the given number; null when there is none.
        /// </summary>
        public PerkDefinition GetByStateID(int sid)
        {
            return All.Find(perk => perk.Sid == sid);
        }
    }
}
