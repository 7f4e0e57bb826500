using System;
using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// The player's unopened perk packs, counted in the inventory, and what a pack holds when
    /// opened. Both events pass the number of packs owned.
    /// </summary>
    public class PerkPackService : AbstractService, IPerkPackService
    {
        public event Action<int> PerkPackBought = delegate {};
        public event Action<int> PerkPackOpened = delegate {};

        public int PerkPacksOwned
        {
            get { return Persistency.Inventory.PerkPackCount; }
        }

        public void BuyPerkPack(int amount)
        {
            Persistency.Inventory.PerkPackCount += amount;
            PerkPackBought(PerkPacksOwned);
        }

        /// <summary>
        /// Rolls one perk per entry of the pack (the first pack of the table when none is given),
        /// each at a random level within the pack's range. The caller takes the pack off the count.
        /// </summary>
        public List<Tuple<PerkDefinition, int>> OpenPerkPack(PerkPackDefinition definition = null)
        {
            PerkPackDefinition pack = definition ?? Definitions.PerkPacks.All[0];
            IRandomNumberGeneratorService random = ServiceLocator.Get<IRandomNumberGeneratorService>();
            var perks = new List<Tuple<PerkDefinition, int>>();
            foreach (string rarityOrPerk in pack.rarityOrPerk)
            {
                PerkDefinition perk;
                if (!Definitions.Items.Perks.AllDictionary.TryGetValue(rarityOrPerk, out perk))
                {
                    List<PerkDefinition> ofRarity = Definitions.Items.Perks.All.FindAll(p => p.Rarity.ToString() == rarityOrPerk);
                    perk = ofRarity[random.GetRandomInteger(0, ofRarity.Count)];
                }
                perks.Add(Tuple.Create(perk, random.GetRandomInteger(pack.LevelMin, pack.LevelMax + 1)));
            }
            PerkPackOpened(PerkPacksOwned);
            return perks;
        }
    }
}
