using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// The tournament: matches and divisions against the backend. Match times travel to the
    /// server as whole milliseconds.
    /// </summary>
    public class TournamentService : AbstractService
    {
        private SMTournamentSetup _setup;

        public static int ServerDurationFromTimespan(TimeSpan duration)
        {
            return (int)Math.Round(duration.TotalMilliseconds);
        }

        public static TimeSpan TimespanFromServerDuration(int duration)
        {
            return TimeSpan.FromMilliseconds(duration);
        }

        /// <summary>
        /// Tokens to search a match: the "tournament_cost" XP row at the player's level.
        /// </summary>
        public Currency Cost
        {
            get { return TokensForPlayerLevel("tournament_cost"); }
        }

        /// <summary>
        /// Tokens to skip to another match: the "tournament_skip_cost" XP row at the player's level.
        /// </summary>
        public Currency CostSkip
        {
            get { return TokensForPlayerLevel("tournament_skip_cost"); }
        }

        /// <summary>
        /// True once the server has sent a tournament setup for this player.
        /// </summary>
        public bool IsTournamentUser
        {
            get { return _setup != null; }
        }

        public bool InMaintenance { get; private set; }

        /// <summary>
        /// The match being played, if any.
        /// </summary>
        public SMMatch CurrentMatch { get; set; }

        /// <summary>
        /// Whether the report of points missed while away was shown this session.
        /// </summary>
        public bool ShowedAFKTournamentReport { get; set; }

        /// <summary>
        /// Takes the server's tournament setup (null when it sent none) and maintenance flag.
        /// </summary>
        public void Setup(SMTournamentSetup setup, bool inMaintenance)
        {
            _setup = setup;
            InMaintenance = inMaintenance;
        }

        /// <summary>
        /// Division points from the matches the player missed while away, as the server setup
        /// reports them; 0 without a setup.
        /// </summary>
        public int GetMissedMatchesPoints()
        {
            return _setup == null ? 0 : _setup.MissedMatchesPoints;
        }

        /// <summary>
        /// The level of the current match starts: its clock runs from now, and it counts as lost
        /// in the round until it is finished.
        /// </summary>
        public void StartMatch()
        {
            CurrentMatch.State = TournamentGameState.Started;
            CurrentMatch.StartTime = ServiceLocator.Get<IScheduler>().UtcNow;
            Persistency.PeTournamentState.StartNewMatch(CurrentMatch.EnemyLevel);
        }

        /// <summary>
        /// The match is won when its level is won faster than the opponent's time. A lost level
        /// gives no time to keep, so the round keeps the match as lost from its start.
        /// </summary>
        public void FinishMatch(bool levelWon)
        {
            CurrentMatch.MyTime = ServiceLocator.Get<IScheduler>().UtcNow - CurrentMatch.StartTime;
            CurrentMatch.State = levelWon && CurrentMatch.MyTime < CurrentMatch.OpponentTime
                ? TournamentGameState.Won
                : TournamentGameState.Lost;
            if (levelWon)
            {
                Persistency.PeTournamentState.SaveMatch(CurrentMatch);
            }
        }

        /// <summary>
        /// Places the chest the round's wins earn at the last match's enemy level (the
        /// loot_bundle_selector table) and marks the round's loot collected; with clearRound the
        /// round is also cleared.
        /// </summary>
        public void CollectLoot(bool clearRound)
        {
            PETournament tournament = Persistency.PeTournamentState;
            string chestBundleID;
            if (Definitions.LootBundleSelector.FindLootBundleID(tournament.LastMatchEnemyLevel, tournament.WonMatchesCount)
                           .TryGetValue(out chestBundleID))
            {
                Persistency.Inventory.Add(RollDropBundle(chestBundleID));
            }

            tournament.Collected = true;
            if (clearRound)
            {
                tournament.Clear();
            }
        }

        /// <summary>
        /// Each pack of the bundle drops with its chance in percent; a dropped pack gives one item,
        /// picked at random, of each of its groups.
        /// </summary>
        public static List<Item> RollDropBundle(string dropBundleID)
        {
            var random = ServiceLocator.Get<IRandomNumberGeneratorService>();
            var items = new List<Item>();
            DropBundleDefinition bundle = Definitions.DropBundles.GetByID(dropBundleID);
            for (int i = 0; i < bundle.pack.Length; i++)
            {
                if (string.IsNullOrEmpty(bundle.pack[i]) || random.GetRandomInteger(0, 100) >= bundle.chance[i])
                {
                    continue;
                }

                foreach (string groupID in Definitions.DropPacks.GetByID(bundle.pack[i]).Group)
                {
                    DropGroupDefinition group = Definitions.DropGroups.GetByID(groupID);
                    int pick = random.GetRandomInteger(0, group.item.Count(item => !string.IsNullOrEmpty(item)));
                    items.Add(new Item(group.item[pick], group.amount[pick]));
                }
            }
            return items;
        }

        private static Currency TokensForPlayerLevel(string xpRow)
        {
            int level = ServiceLocator.Get<IPlayerService>().Player.Level;
            return Currency.Tokens(Definitions.XPs.GetByID(xpRow).GetXpForLevel(level));
        }
    }
}
