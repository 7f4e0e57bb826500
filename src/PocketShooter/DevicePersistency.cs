using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Settings kept on the device, apart from the game state: a JSON file under the persistent
    /// data path, read on first access and written by Save.
    /// </summary>
    public static class DevicePersistency
    {
        private const string FILE_NAME = "device_persistency.json";

        public class SettingsData
        {
            public bool MusicEnabled { get; set; } = true;
            public bool SFXEnabled { get; set; } = true;
        }

        public class UpdatesData
        {
            public string SeenAreaTeaser { get; set; }

            /// <summary>
            /// "area_not_saved_yet" until an area was saved.
            /// </summary>
            public string LastAvailableArea { get; set; } = "area_not_saved_yet";

            /// <summary>
            /// Starts as the running version, so a fresh install does not count as an update.
            /// </summary>
            public System.Version LastKnownVersion { get; set; } = Config.Version;
        }

        private class StoredData
        {
            public SettingsData Settings { get; set; } = new SettingsData();
            public UpdatesData Updates { get; set; } = new UpdatesData();
            public string ABTestPinningHeader { get; set; }
        }

        private static StoredData _data;

        public static SettingsData Settings
        {
            get { return Data.Settings; }
        }

        public static UpdatesData Updates
        {
            get { return Data.Updates; }
        }

        /// <summary>
        /// Sent as the AB config header outside production; null unless set in the file.
        /// </summary>
        public static string ABTestPinningHeader
        {
            get { return Data.ABTestPinningHeader; }
        }

        public static void Save()
        {
            string json = JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(StoragePath, json);
        }

        private static string StoragePath
        {
            get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
        }

        private static StoredData Data
        {
            get
            {
                if (_data == null)
                {
                    _data = Load();
                }
                return _data;
            }
        }

        private static StoredData Load()
        {
            string path = StoragePath;
            if (File.Exists(path))
            {
                try
                {
                    StoredData loaded = JsonSerializer.Deserialize<StoredData>(File.ReadAllText(path));
                    if (loaded != null)
                    {
                        loaded.Settings = loaded.Settings ?? new SettingsData();
                        loaded.Updates = loaded.Updates ?? new UpdatesData();
                        return loaded;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Could not read " + path + ", using defaults: " + e.Message);
                }
            }
            return new StoredData();
        }
    }
}
