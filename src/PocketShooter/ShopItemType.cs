/*
 * Shop item kinds: gear (0, the default) or blueprint.
 */
namespace PocketShooter
{
    public enum ShopItemType
    {
        gear,
        blueprint
    }
}
