/*
 * Shop display data: sort order, show and hide strings, and a mission unlock string.
 */
namespace PocketShooter
{
    public interface IShopDefinition
    {
        int ShopOrder {
            get; }

        string ShopShow {
            get; }

        string ShopHide {
            get; }

        string MissionUnlock {
            get; }
    }
}
