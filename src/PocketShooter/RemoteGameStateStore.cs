using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// Keeps only the latest serialized state and sends it to the server on Flush; saves in between
    /// overwrite each other.
    /// </summary>
    public class RemoteGameStateStore : IGameStateStore
    {
        private readonly BackendConnection _connection;

        private Dictionary<string, object> _gameState;
        private string _serializedState;

        public RemoteGameStateStore(
                BackendConnection backendConnection,
                Dictionary<string, object> initialGameState)
        {
            _connection = backendConnection;

            _gameState = initialGameState;
        }

        public void Reset()
        {
            // Resetting clears backend authentication rather than sending any state.
            BackendAuth.Reset();
        }

        public GameState GetInitialGameState()
        {
            return new GameState(_gameState);
        }

        public void SaveGameState(string serializedState)
        {
            // The initial dictionary is released after the first save; GetInitialGameState would
            // then build from null.
            _gameState = null;
            _serializedState = serializedState;
        }

        public void Flush()
        {
            if (_serializedState != null) {
                string sentState = _serializedState;
                _connection.Execute(
                    new BackendUpdateTask(_serializedState, true),
                    context => {
                        PSDebug.Log("Saved game state to server");
                        // Cleared only when the server reports success, so a failed upload is sent
                        // again on the next Flush. A save that comes in while the request is still
                        // running is kept for the next Flush.
                        if (_serializedState == sentState) {
                            _serializedState = null;
                        }
                    },
                    null
                );
            }
        }
    }
}
