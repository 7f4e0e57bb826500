/*
 * Identifier kinds numbered implicitly from 0 in declaration order, so inserting a member shifts
 * every later value; EnemyModel and PlayerModel come after MissionRequirement, not beside the
 * other Enemy or Player entries.
 */
#pragma warning disable 661, 660

namespace PocketShooter
{
    public enum IdType
    {
        Area,
        Camera,
        Continent,
        DropBundle,
        DropPack,
        DropGroup,
        EnemyArmor,
        Enemy,
        EnemyHealth,
        EnemyWeapon,
        Equation,
        IAPBundle,
        IAPOffer,
        Item,
        ItemBlueprint,
        ItemBooster,
        ItemGear,
        ItemInGame,
        ItemMaterial,
        ItemPerk,
        Mission,
        MissionLink,
        MissionRequirement,
        EnemyModel,
        PlayerModel,
        NPC,
        Obstacle,
        Player,
        ShopArmor,
        ShopWeapon,
        LoadingScreen,
        XP,
        Feature,
        Unlock,
        TournamentMission
    }
}
