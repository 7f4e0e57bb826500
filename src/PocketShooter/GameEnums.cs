/*
 * Enums for store offer decorations, store platforms, story triggers, tournament outcomes,
 * tutorial conditions and paths, and feature unlocks.
 */
using System;

namespace PocketShooter
{
    public enum StoreBundleDecoration
    {
        /// <summary>
        /// BestDeal is 0, so an unset StoreBundleDecoration reads as BestDeal, not None.
        /// </summary>
        BestDeal = 0,
        MostPopular = 1,
        None = 2,
    }

    public enum StoreType
    {
        /// <summary>
        /// Unknow is 0 and is the default for an unset store type.
        /// </summary>
        Unknow = 0,
        iTunes = 1,
        PlayStore = 2,
    }

    /// <summary>
    /// These are bit flags that can be combined: for example, MissionLoaded | MissionFailed gives 1
    /// | 4 = 5. MissionComplete and MissionCompleted share the value 2, and MissionFail and
    /// MissionFailed share 4, so each pair names the same bit.
    /// </summary>
    [Flags]
    public enum StoryTriggerType
    {
        None = 0,
        MissionLoaded = 1,
        MissionComplete = 2,
        MissionCompleted = 2,
        MissionFail = 4,
        MissionFailed = 4,
        GearScreenTabActive = 8,
        MissionToBeLoaded = 16,
        LastFinishedStoryMission = 32,
        WaitForExternalCall = 64,
        IsPerkLevelZero = 128,
        IsPerkEquipped = 256,
        PlayerHasDemotionChance = 512,
        PlayerHasPromotionChance = 1024,
    }

    public enum TournamentGameState
    {
        None = 0,
        Started = 1,
        Lost = 2,
        Won = 3,
    }

    /// <summary>
    /// After undefined and always, the conditions come in opposite pairs: installed/notInstalled,
    /// equipped/notEquipped and fused/notFused.
    /// </summary>
    public enum TutorialCondition
    {
        undefined = 0,
        always = 1,
        installed = 2,
        notInstalled = 3,
        equipped = 4,
        notEquipped = 5,
        fused = 6,
        notFused = 7,
    }

    public enum TutorialPath
    {
        undefined = 0,
        veryFirstOne = 1,
        perkInstall = 2,
        nextMission = 3,
        craftAndClaim = 4,
        map = 5,
        perkFusion = 6,
    }

    /// <summary>
    /// none is 0, the default, and the unlocks then run without gaps from 1 to 30.
    /// </summary>
    public enum UnlockId
    {
        none = 0,
        bureau_enabled = 1,
        bureau_hard = 2,
        bureau_insane = 3,
        bureau_slot_1 = 4,
        bureau_slot_2 = 5,
        bureau_slot_3 = 6,
        bureau_slot_4 = 7,
        bureau_slot_5 = 8,
        bureau_slot_6 = 9,
        bureau_slot_7 = 10,
        raid_teaser = 11,
        raid_enabled = 12,
        fusion_enabled = 13,
        crafting_enabled = 14,
        shop_enabled = 15,
        gear_shop_enabled = 16,
        perkpack_shop_enabled = 17,
        gem_shop_enabled = 18,
        smg_purchase_enabled = 19,
        shotgun_purchase_enabled = 20,
        grenade_purchase_enabled = 21,
        armour_purchase_enabled = 22,
        soft_currency_purchase_enabled = 23,
        all_perks_enabled = 24,
        fusion_breadcrumbs_enabled = 25,
        daily_quests = 26,
        sector1_enabled = 27,
        gearroom_enabled = 28,
        combos = 29,
        tournament_enabled = 30,
    }
}
