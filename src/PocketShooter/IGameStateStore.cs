/*
 * Game state persistence: the initial state, saving a serialized string, Flush and Reset.
 */
using UnityEngine;

namespace PocketShooter
{
    public interface IGameStateStore
    {
        void Reset();
        GameState GetInitialGameState();
        void SaveGameState(string serializedState);
        void Flush();
    }
}
