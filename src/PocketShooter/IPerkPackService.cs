/*
 * Perk pack ownership, buying and opening with matching events; opening returns perk definition
 * and int pairs, and the definition argument is optional.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
    public interface IPerkPackService : IService
    {
        event Action<int> PerkPackBought;
        event Action<int> PerkPackOpened;
        
        int PerkPacksOwned { get; }
        void BuyPerkPack(int amount);
        List<Tuple<PerkDefinition, int>> OpenPerkPack(PerkPackDefinition definition = null);
    }
}
