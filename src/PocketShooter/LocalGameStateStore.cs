/*
 * Stores the game state as JSON text in a single file and creates that file's folder up front. The
 * initial state is read from the file, or built from InitialGameState.Parse() when the file does
 * not exist. Each save rewrites the file at once, so Flush only logs and clears a dirty flag.
 */
using System.Collections.Generic;
using System.IO;

namespace PocketShooter
{
    public class LocalGameStateStore : IGameStateStore
    {
        private readonly string _storageFile;
        
        /// <summary>
        /// Only Flush reads this flag, to log and clear it; SaveGameState has already written the
        /// file.
        /// </summary>
        private bool _dirty;

        public LocalGameStateStore(string storageFile)
        {
            _storageFile = storageFile;
            FileHelper.CreateParentDirectoryForFile(storageFile);
        }

        public void Reset()
        {
            FileHelper.DeleteFile(_storageFile);
        }

        public GameState GetInitialGameState()
        {
            if (!File.Exists(_storageFile)) {
                return new GameState(InitialGameState.Parse());
            }

            var serialized = File.ReadAllText(_storageFile);
            var deserialized = (Dictionary<string, object>)MiniJSON.Json.Deserialize(serialized);

            return new GameState(deserialized);
        }

        public void SaveGameState(string serializedState)
        {
            _dirty = true;
            File.WriteAllText(_storageFile, serializedState);
        }

        public void Flush()
        {
            if (_dirty) {
                PSDebug.Log("local game state store: flush -> save");
                _dirty = false;
            }
        }
    }
}
