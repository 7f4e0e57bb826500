

/*
 * In-game UI kinds, numbered 0 to 3 in declaration order.
 */
namespace PocketShooter
{
    public enum IngameUIType
    {
        Player,
        Objective,
        WeaponSwitch,
        Damage
    }
}
