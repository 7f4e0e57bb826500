/*
 * A static facade over the current game state. Each property fetches GameStateService from
 * ServiceLocator on every access and returns one part of its GameState, so reads always reach the
 * object the service currently holds, including after Reset. ExportAsJson turns the whole state
 * into a JSON string by passing GameState.AsJson to MiniJSON's Json.Serialize.
 */
using MiniJSON;

namespace PocketShooter
{
    public class Persistency
    {
        public static Inventory Inventory
        {
            // Nothing is cached here, so a reference kept from an earlier read is not updated if
            // the service swaps its state object.
            get { return ServiceLocator.Get<GameStateService>().GameState.Inventory; }
        }

        public static PECrafting PeCrafting
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PeCrafting; }
        }

        public static PEStoryMissions PeStoryMissions
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PeStoryMissions; }
        }

        public static PEBureauMissions PeBureauMissions
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PeBureauMissions; }
        }

        public static PEPlayer PePlayer
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PePlayer; }
        }


        public static PEStorySequences PeStorySequences
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PeStorySequences; }
        }

        public static PETransactions PeTransactions
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PeTransactions; }
        }

        public static PEOffers PeOffers
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PeOffers; }
        }

        public static PEDailyQuests PeDailyQuests
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PeDailyQuests; }
        }

        public static PEUnlockCelebrations PeUnlockCelebrations
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PeUnlockCelebrations; }
        }

        public static PETournament PeTournamentState
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.PeTournamentState; }
        }

        public static bool Cheater
        {
            get { return ServiceLocator.Get<GameStateService>().GameState.Cheater; }
        }

        public static int UtcOffset
        {
            // UtcOffset comes from the service's GetUtcOffset rather than from the stored
            // GameState.
            get { return ServiceLocator.Get<GameStateService>().GetUtcOffset(); }
        }

        public static string ExportAsJson()
        {
            var gameState = ServiceLocator.Get<GameStateService>().GameState;
            // The state's own AsJson builds the dictionary, and Json.Serialize writes it out as a
            // string.
            return Json.Serialize(gameState.AsJson());
        }

        public static void Reset()
        {
            // Resetting goes through the service, so the properties above return whatever state it
            // holds afterwards.
            ServiceLocator.Get<GameStateService>().ResetState();
        }
    }
}
