/*
 * Validates the initial game state resource by reading the selected state name from Config,
 * loading initial_game_state as a dictionary of named states and checking each one. For each state
 * it checks the ID's format and uniqueness, that every gear and perk id exists for its item type,
 * and that the perk UUIDs under perks match, as a sorted multiset, those installed in gears.
 * Problems are gathered as newline-terminated lines, and an empty string means nothing failed.
 */
namespace PocketShooter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class InitialGameStateValidator
    {
        /// <summary>
        /// Holds the IDs seen during one RunValidation call; it is cleared at the start of each
        /// call so a repeat run doesn't report earlier IDs as duplicates.
        /// </summary>
        private readonly HashSet<string> _IDs = new HashSet<string>();
        /// <summary>
        /// Returns with error string if GameState has duplicated Ids.
        /// </summary>
        public string RunValidation()
        {
            var sb = new StringBuilder();

            _IDs.Clear();

            string gameState = Config.GetText("initial_game_state");

            if (string.IsNullOrEmpty(gameState))
            {
                sb.Append("Failed to find an initial_game_state in 'Config'\n");
            }

            Dictionary<string, object> rawDict = TextLoader.LoadTextFromResourceAsJson("initial_game_state");

            // A null name was already reported above, but an empty name passes this guard and is
            // still looked up.
            if (gameState != null && !rawDict.ContainsKey(gameState))
            {
                sb.Append("could not find initial game state: " + gameState + "\n");
            }

            // Every state in the file is checked, not only the one Config selects.
            foreach (var keyValuePair in rawDict)
            {
                var currentGameState = keyValuePair.Value as Dictionary<string, object>;
                string uniqueKey = keyValuePair.Key;

                sb.Append(CheckGameState(currentGameState, uniqueKey));
            }
            return sb.ToString();
        }

        private string CheckGameState(Dictionary<string, object> gameState, string gameStateID)
        {
            var sb = new StringBuilder();

            sb.Append(CheckIfValidID(gameStateID));
            sb.Append(CheckIfUniqueID(gameStateID));

            if (gameState.ContainsKey("gears"))
            {
                var gears = (List<object>)gameState["gears"];
                sb.Append(CheckGear(gears, "gears"));
            }
            else
            {
                sb.Append("InitialGameState is missing 'weapons' key.\n");
            }

            if (gameState.ContainsKey("perks"))
            {
                var perks = (List<object>)gameState["perks"];
                sb.Append(CheckIds(perks, IdType.ItemPerk, "perk", "perks"));
            }
            else
            {
                sb.Append("InitialGameState is missing 'perks' key.\n");
            }
            // The UUID comparison needs both lists, so if either key is absent the method returns
            // here, after the missing-key error has already been appended.
            var gearList = gameState.ContainsKey("gears") ? gameState["gears"] as List<object> : null;
            var perkList = gameState.ContainsKey("perks") ? gameState["perks"] as List<object> : null;
            if (gearList == null || perkList == null)
            {
                return sb.ToString();
            }

            // Only perks that carry a uuid take part, and sorting both sides lets SequenceEqual
            // compare them as multisets.
            var uuidsOfPerksInPerks = perkList
                .Cast<Dictionary<string, object>>()
                .Where(x => x.ContainsKey("uuid"))
                .Select(x => x["uuid"])
                .OrderBy(x => x)
                .Cast<string>();

            var uuidsOfPerksInGears = gearList
                .Cast<Dictionary<string, object>>()
                .Where(x => x.ContainsKey("perks"))
                .SelectMany(x => x["perks"] as List<object>)
                .OrderBy(x => x)
                .Cast<string>();

            // Example: perks with uuids b and a, checked against gears listing [a] and [b], both
            // sort to a, b and match; a UUID installed in two gears appears twice on the gear side
            // and fails.
            if (!uuidsOfPerksInPerks.SequenceEqual(uuidsOfPerksInGears))
            {
                sb.Append("UUIDS of perks installed in gears does not match UUIDS in perks\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Check if an ID is valid, if it's contains uppercase or spaces, it's gonna be invalid for these are used by the backend and not allowed.
        /// </summary>
        public static string CheckIfValidID(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return "gamestate id is null or missing!\n";
            }

            // Lowercasing and then removing all whitespace must leave the ID unchanged, so
            // 'starter_kit' passes, while 'Starter Kit' becomes 'starterkit' and is rejected.
            var lower = id.ToLower();
            lower = string.Concat(lower.Split((char[])null)); // splits on any whitespaces
            if (!id.Equals(lower))
            {
                return "ids should contain no spaces or uppercase letters therefore '"
                        + id + "' is unacceptable.\n";
            }
            return string.Empty;
        }

        private static string CheckGear(IEnumerable<object> rawList, string name)
        {
            var sb = new StringBuilder();

            foreach (Dictionary<string, object> entry in rawList)
            {
                // Each gear entry is cast to a dictionary and must hold a string under id.
                string id = (string)entry["id"];
                sb.Append(CheckCrossLinkedID(id, IdType.ItemGear, "gear", name));
            }
            return sb.ToString();
        }

        private static string CheckCrossLinkedID(string id, IdType type, string category, string key)
        {
            if (IdHelper.IDExistsIn(id, type))
            {
                return string.Empty;
            }
            return "Unknown " + category + " item reference in " + key + ": " + id + "\n";
        }

        private static string CheckIds(IEnumerable<object> rawList, IdType type, string category, string key)
        {
            var sb = new StringBuilder();

            foreach (Dictionary<string, object> entry in rawList)
            {
                string id = (string)entry["id"];
                sb.Append(CheckCrossLinkedID(id, type, category, key));
            }
            return sb.ToString();
        }

        private string CheckIfUniqueID(string id)
        {
            // Only the first occurrence is recorded, and each later one produces its own message.
            if (_IDs.Contains(id))
            {
                return "Duplicate gamestate id: " + id + "\n";
            }
            _IDs.Add(id);
            return string.Empty;
        }
    }
}
