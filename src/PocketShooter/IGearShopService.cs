using System.Collections.Generic;

namespace PocketShooter
{
	/// <summary>
	/// Gear shop listings per category, item lookup by ID, gem pricing of a Currency cost, and the
	/// selected category.
	/// </summary>
	public interface IGearShopService : IService
	{
		List<ShopItem> GetBlueprintListForCategory(GearCategory category);
		ShopItem GetGearAsShopItem(string id);
		GearCategory SelectedCategory { get; set; }
		Currency CalculateGemCostFor(Currency cost);
		IEnumerable<ShopItem> GetAllItemsForSale();
	}
}
