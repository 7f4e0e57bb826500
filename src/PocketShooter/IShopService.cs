/*
 * Declares shop queries: blueprints per gear category, gear lookup by id, items for sale, a
 * selected category and a gem price for a given cost.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace PocketShooter
{
    public interface IShopService : IService
    {
        List<ShopItem> GetBlueprintListForCategory(GearCategory category);          
        ShopItem GetGearAsShopItem(string id);

        GearCategory SelectedCategory { get; set; }

        /// <summary>
        /// The cost argument must not be null.
        /// </summary>
        Currency CalculateGemCostFor([NotNull]Currency cost);
        IEnumerable<ShopItem> GetAllItemsForSale();
    }
}
