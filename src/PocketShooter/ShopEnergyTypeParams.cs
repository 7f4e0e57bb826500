/*
 * Energy shop parameters; as a struct, GoBackToMap is false unless set.
 */
namespace PocketShooter
{
    public struct ShopEnergyTypeParams
    {
        public bool GoBackToMap;
    }
}
