using System.IO;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Where the game keeps its files on the device.
    /// </summary>
    public static class Paths
    {
        private const string MODELS_FOLDER = "models";

        /// <summary>
        /// The folder for saved models (game state, auth user, snapshots) under the persistent data
        /// path. It is created when it does not exist yet.
        /// </summary>
        public static string GetModelsFolder()
        {
            string folder = Path.Combine(Application.persistentDataPath, MODELS_FOLDER);
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Combine(params string[] parts)
        {
            return Path.Combine(parts);
        }
    }
}
