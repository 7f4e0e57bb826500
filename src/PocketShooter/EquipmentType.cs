/*
 * Equipment slots; None is -1, so default(EquipmentType) is Primary (0), not None.
 */
namespace PocketShooter
{
    public enum EquipmentType
    {
        None = -1,
        Primary = 0,
        Secondary = 1,
        Armor = 2,
        Boost = 3
    }
}
