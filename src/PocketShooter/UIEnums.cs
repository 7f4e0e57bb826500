/*
 * Enums naming UI docking panels, screens, layers, popups, stat rows and tooltip settings.
 */
namespace PocketShooter
{
    /// <summary>
    /// none is 2, so an unset UIDockingPanel reads as Bureau (0), not none.
    /// </summary>
    public enum UIDockingPanel
    {
        Bureau = 0,
        MissionDebrief = 1,
        none = 2,
    }

    /// <summary>
    /// Values are set explicitly, so adding a member does not shift the numbers of existing ones.
    /// </summary>
    public enum UIElement
    {
        None = 0,
        ScoreScreen = 1,
        MissionSelection = 2,
        MissionDebrief = 3,
        GearScreen = 4,
        PerkInstall = 5,
        PerkFusion = 6,
        LoadingScreen = 7,
        RaidCheckoutScreen = 8,
        Bureau = 9,
        Ingame = 10,
        Cheat = 11,
        TopBar = 12,
        PopupBigPerk = 13,
        StartLevelScreen = 14,
        RaidOverviewScreen = 15,
        Shop = 16,
        Map = 17,
        Crafting = 18,
        StartLevel = 19,
        PerksBook = 20,
        Tooltips = 21,
        MainMenu = 22,
        Storytelling = 23,
        ShopEntrance = 24,
        ShopGearType = 25,
        ShopGemsType = 26,
        ShopPerkPackBuy = 28,
        ShopPerkPackOpen = 29,
        IngameCheat = 30,
        Settings = 31,
        TimeLimitedOffer = 32,
        DailyQuests = 33,
        TournamentSignUp = 34,
        DivisionRanking = 35,
        Matchmaking = 36,
        TournamentProfile = 37,
        TournamentAfterMatch = 38,
        ShopEnergyType = 39,
        TournamentOutcome = 40,
        TournamentLoot = 41,
        TournamentLootReveal = 42,
        TournamentPromotion = 43,
        AnimatedBackground = 44,
    }

    /// <summary>
    /// The three reduction_ values after reduction_general repeat the same split that
    /// UIInfoWeaponEnum uses for dmg_: reptile, bionic and droid.
    /// </summary>
    public enum UIInfoArmorEnum
    {
        reduction_general = 0,
        reduction_reptile = 1,
        reduction_bionic = 2,
        reduction_droid = 3,
        life = 4,
        shield_max = 5,
        shield_recharge = 6,
    }

    /// <summary>
    /// The dmg_ entries mirror the reduction_ entries of UIInfoArmorEnum, and critical and heating
    /// stats follow them.
    /// </summary>
    public enum UIInfoWeaponEnum
    {
        dmg_general = 0,
        dmg_reptile = 1,
        dmg_bionic = 2,
        dmg_droid = 3,
        critical_chance = 4,
        critical_damage = 5,
        heating_max = 6,
        heating_cooldown = 7,
    }

    /// <summary>
    /// The numbers are identifiers only; for example, World3D (2) sits between Popup1 and
    /// ContentTop, so the value order need not match any visual stacking.
    /// </summary>
    public enum UILayer
    {
        Content = 0,
        Popup1 = 1,
        World3D = 2,
        ContentTop = 3,
        Popup2 = 4,
        TopBar = 5,
        Tooltip = 6,
        Menu = 7,
        Storytelling = 8,
    }

    /// <summary>
    /// None is 0 here, so an unset value reads as TooManyDeathsNoob.
    /// </summary>
    public enum UIPopupElementOne
    {
        TooManyDeathsNoob = 0,
        TooManyDeathsBureau = 1,
        TooManyDeathsRaid = 2,
        LowGearCapacity = 3,
        CannotFuse = 4,
        AppStoreInitError = 5,
        AppStorePurchaseSuccess = 6,
        AppStorePurchaseDeferred = 7,
        AppStorePurchaseError = 8,
        AppStoreComingSoon = 9,
        AppStoreProcessing = 10,
        AppStoreServerTimeout = 11,
        GearPurchaseSucceeded = 12,
        BlueprintPurchaseSucceeded = 13,
        PerkPackPurchaseSuccess = 14,
        PerkPackPurchaseError = 15,
        PerkPacksOpened = 16,
        FusionSuccess = 17,
        CraftingCompleted = 18,
        CraftingInUse = 19,
        ClaimCraftedGearFirst = 20,
        BuyGemsInRaid = 21,
        SuccessfulUpdateWithoutNewArea = 22,
        NoEnergy = 23,
        EnergyStorePurchaseSuccess = 24,
        TournamentTeaser = 25,
        TournamentRules = 26,
        TournamentLeague = 27,
        TournamentInMaintenance = 28,
    }

    /// <summary>
    /// Undefined is 0, so an unset value is distinguishable from every real resource popup.
    /// </summary>
    public enum UIPopupElementResources
    {
        Undefined = 0,
        InsufficientResources = 1,
        ReviveHasEnoughGems = 2,
        ReviveHasNoGems = 3,
        InsufficientCoins = 4,
        InsufficientGems = 5,
        InsufficientMaterials = 6,
        InsufficientTokens = 7,
        InsufficientCoinsNoGemShopAllowed = 8,
        InsufficientCoinsReplayMissions = 9,
        InsufficientEnergy = 10,
        TournamentReport = 11,
    }

    public enum UIPopupElementTeaser
    {
        ComingSoon = 0,
        JustUpdated = 1,
    }

    public enum UIPopupElementThree
    {
        Revive = 0,
    }

    public enum UIPopupElementTwo
    {
        Pause = 0,
        GearMaxedOut = 1,
        Quit = 2,
        CancelDailyQuest = 3,
    }

    /// <summary>
    /// Values are grouped by tens: 10 and 11 are crafting, 20 is bureau, 30 and 31 are map, and 40
    /// is end-game loot. New tooltips of a group can take the next free number in that ten.
    /// </summary>
    public enum UITooltipEnum
    {
        Generic = 0,
        CraftingMaterialRequired = 10,
        CraftingCraftButton = 11,
        BureauReward = 20,
        MapMissionIcon = 30,
        MapContinentAreaIsland = 31,
        EndGameLoot = 40,
    }

    public enum UITooltipOffset
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3,
    }

    /// <summary>
    /// Small is 0 and is the default for an unset size.
    /// </summary>
    public enum UITooltipSize
    {
        Small = 0,
        Medium = 1,
        Large = 2,
    }
}
