/*
 * Scene names as string constants, with the tournament scenes last. Most values equal their
 * constant names; where they differ, callers get the string value, not the name.
 */
namespace PocketShooter
{
    public static class Scenes
    {
        public const string Initial = "Initial";
        public const string Reset = "Reset";
        public const string RebootGame = "RebootGame";
        public const string Import = "Import";
        /// <summary>
        /// Names and values differ here: Metagame is "MetaGameUI" and Ingame is "IngameUI".
        /// </summary>
        public const string Metagame = "MetaGameUI";
        public const string Ingame = "IngameUI";
        public const string EndGame = "EndGame";
        public const string MainMenu = "MainMenu";
        public const string Topbar = "Topbar";
        public const string Map = "Map";
        public const string MissionDebrief = "MissionDebrief";
        /// <summary>
        /// The value ends in 2, unlike the constant name.
        /// </summary>
        public const string RaidOverview = "RaidOverview2";
        public const string Bureau = "Bureau";
        public const string Cheat = "Cheat";
        public const string Settings = "Settings";
        public const string GearEquip = "GearEquip";
        public const string PerkInstall = "PerkInstall";
        public const string PerkFusion = "PerkFusion";
        public const string PerksBook = "PerksBook";
        public const string Crafting = "Crafting";
        public const string Shop = "Shop";
        public const string ShopEntrance = "ShopEntrance";
        public const string ShopGearType = "ShopGearType";
        public const string ShopPerkPackBuy = "ShopPerkPackBuy";
        public const string ShopPerkPackOpen = "ShopPerkPackOpen";
        public const string ShopGemsType = "ShopGemsType";
        public const string ShopEnergyType = "ShopEnergyType";
        public const string TimeLimitedOffer = "TimeLimitedOffer";
        public const string DailyQuests = "DailyQuests";
        public const string StartLevel = "StartLevel";
        public const string RaidCheckout = "RaidCheckout";
        public const string Loading = "Loading";
        public const string PopupBigPerk = "PopupBigPerk";
        public const string Storytelling = "Storytelling";
        public const string Tooltips = "Tooltips";

        // Tournament Related Scenes
        public const string TournamentEndGame = "Tournament";
        /// <summary>
        /// Tournament names vary: TournamentEndGame is just "Tournament", this one is "AfterMatch",
        /// and Promotion and LootReveal gain a Tournament prefix only in their values.
        /// </summary>
        public const string TournamentAfterMatch = "AfterMatch";
        public const string DivisionRanking = "DivisionRanking";
        public const string Matchmaking = "Matchmaking";
        public const string Profile = "Profile";
        public const string SignUp = "SignUp";
        public const string Promotion = "TournamentPromotion";
        public const string TournamentLoot = "TournamentLoot";
        public const string LootReveal = "TournamentLootReveal";
        public const string TournamentOutcome = "TournamentOutcome";
        public const string AnimatedBackground = "AnimatedBackground";
    }
}
