
/*
 * Gear lookup by ID, directly or as a clone, plus a category membership check.
 */
namespace PocketShooter
{
    public interface IShopRegistry
    {
        bool HasFromCategory(GearCategory category, string id);

        IGearDefinition GetClone(string id);
        IGearDefinition GetByID(string id);
    }
}
