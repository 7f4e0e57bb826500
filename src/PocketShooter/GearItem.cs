using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// A weapon, armor or booster the player owns, with the perks installed in its slots. It is
    /// saved with the UUIDs of those perks.
    /// </summary>
    public class GearItem : LevelableItem
    {
        readonly List<PerkItem> _installedPerks = new List<PerkItem>();

        public GearItem()
        {
            Level = 1;
        }

        public GearItem(string id) : base(id)
        {
            Level = 1;
        }

        public IGearDefinition GearDefinition
        {
            get { return (IGearDefinition)Definition; }
        }

        public List<PerkItem> GetInstalledPerks()
        {
            return _installedPerks;
        }

        /// <summary>
        /// Installs the perk while a slot is free; a missing perk or one already installed is
        /// refused.
        /// </summary>
        public bool TryAddPerk(PerkItem perk)
        {
            if (perk == null || _installedPerks.Contains(perk) || _installedPerks.Count >= GearDefinition.Slots)
                return false;
            _installedPerks.Add(perk);
            return true;
        }

        public override Dictionary<string, object> AsJson()
        {
            var json = base.AsJson();
            json.Add("perks", _installedPerks.Select(perk => (object)perk.UUID).ToList());
            return json;
        }
    }
}
