using System;
using System.IO;
using UnityEngine;

namespace Alsanor.DeviceInfo
{
    /// <summary>
    /// An id for this installation: made once and kept in a file under the persistent data path,
    /// so it stays the same across runs.
    /// </summary>
    public static class DeviceId
    {
        private const string FILE_NAME = "deviceid";

        private static string _uniqueIdentifier;

        public static string uniqueIdentifier
        {
            get
            {
                if (_uniqueIdentifier == null)
                {
                    _uniqueIdentifier = LoadOrCreate();
                }
                return _uniqueIdentifier;
            }
        }

        private static string LoadOrCreate()
        {
            string file = Path.Combine(Application.persistentDataPath, FILE_NAME);
            if (File.Exists(file))
            {
                string stored = File.ReadAllText(file).Trim();
                if (stored.Length > 0)
                {
                    return stored;
                }
            }

            string created = Guid.NewGuid().ToString("N");
            File.WriteAllText(file, created);
            return created;
        }
    }
}
