using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PocketShooter
{
    public static class TextLoader
    {
        /// <summary>
        /// Returns the whole text of the file, or null when it does not exist.
        /// </summary>
        public static string LoadTextFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Loads a text resource and parses it as a JSON object. Returns null when the resource is
        /// missing or its text is not a JSON object.
        /// </summary>
        public static Dictionary<string, object> LoadTextFromResourceAsJson(string resourceName)
        {
            var textAsset = Resources.Load(resourceName, typeof(TextAsset)) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogError("Could not load text resource: " + resourceName);
                return null;
            }
            return MiniJSON.Json.Deserialize(textAsset.text) as Dictionary<string, object>;
        }
    }
}
