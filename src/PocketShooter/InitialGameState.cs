using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// The state a new player starts with: the entry of the initial_game_state resource that
    /// Config's "initial_game_state" names.
    /// </summary>
    public static class InitialGameState
    {
        public static Dictionary<string, object> Parse()
        {
            Dictionary<string, object> states = TextLoader.LoadTextFromResourceAsJson("initial_game_state");
            return (Dictionary<string, object>)states[Config.GetText("initial_game_state")];
        }
    }
}
