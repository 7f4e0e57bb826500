/*
 * Keeps the user ID and password in a static current instance, mirrored in a JSON file in the
 * models folder. Init or Load reads the file into the current instance, Save makes this instance
 * current and writes it, and Reset clears both the instance and the file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    public class BackendAuth
    {
        private static BackendAuth _current = null;

        public string UserID;
        public string Password;

        public BackendAuth()
        {
        }

        /// <summary>
        /// When no file exists, the current instance stays null, so CurrentUserID returns null.
        /// </summary>
        public static void Init()
        {
            if (BackendAuth.Exists())
            {
                BackendAuth.Load();
            }
        }

        /// <summary>
        /// Casts each value to string; a missing key throws from the dictionary indexer.
        /// </summary>
        public static BackendAuth FromJSON(Dictionary<string, object> json)
        {
            var auth = new BackendAuth();

            auth.UserID = (string)json["userID"];
            auth.Password = (string)json["password"];

            return auth;
        }

        static string StoragePath
        {
            get
            {
                return System.IO.Path.Combine(Paths.GetModelsFolder(), "authuser.json");
            }
        }

        public static bool Exists()
        {
            return System.IO.File.Exists(StoragePath);
        }

        public static BackendAuth Load()
        {
            // Parses the whole file as one JSON object; the cast fails if the top level is not an
            // object.
            var json = (Dictionary<string,object>)MiniJSON.Json.Deserialize(System.IO.File.ReadAllText(StoragePath));

            _current = BackendAuth.FromJSON(json);

            return _current;
        }

        public static void Reset()
        {
            _current = null;
            FileHelper.DeleteFile(StoragePath);
        }

        public static BackendAuth Current
        {
            get
            {
                return _current;
            }
        }

        public static string CurrentUserID
        {
            get
            {
                return (_current == null) ? null : _current.UserID;
            }
        }

        public Dictionary<string, System.Object> AsJson()
        {
            var json = new Dictionary<string, System.Object>();
            json.Add("userID", UserID);
            json.Add("password", Password);
            return json;
        }

        public void Save()
        {
            // This instance becomes current before the write, so it stays current even if the
            // write throws.
            _current = this;
            System.IO.File.WriteAllText(StoragePath, MiniJSON.Json.Serialize(AsJson()));
        }
    }
}
