using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Build settings. The texts come from the shipped resource Configs/config (a JSON object of
    /// key to text); the environment comes from the GAME_ENVIRONMENT variable.
    /// </summary>
    public static class Config
    {
        private const string CONFIG_RESOURCE = "Configs/config";
        private const string ENVIRONMENT_VARIABLE = "GAME_ENVIRONMENT";
        private const EnvironmentType DEFAULT_ENVIRONMENT = EnvironmentType.development;

        private static Dictionary<string, object> _texts;
        private static EnvironmentType? _environment;
        private static System.Version _version;

        /// <summary>
        /// The value of GAME_ENVIRONMENT (a name of EnvironmentType, e.g. "production"), or
        /// development when it is unset or not such a name.
        /// </summary>
        public static EnvironmentType Enviroment
        {
            get
            {
                if (_environment == null)
                {
                    _environment = ReadEnvironment();
                }
                return _environment.Value;
            }
        }

        /// <summary>
        /// The platform's short name sent to the backend: "android", "ios", or the lower-case
        /// platform name elsewhere.
        /// </summary>
        public static string OS
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return "android";
                    case RuntimePlatform.IPhonePlayer:
                        return "ios";
                    default:
                        return Application.platform.ToString().ToLowerInvariant();
                }
            }
        }

        /// <summary>
        /// The game's version, from the "version" text of the config.
        /// </summary>
        public static System.Version Version
        {
            get
            {
                if (_version == null)
                {
                    _version = new System.Version(GetText("version"));
                }
                return _version;
            }
        }

        /// <summary>
        /// Returns the config text for the key, or null when the key is not in the config.
        /// </summary>
        public static string GetText(string key)
        {
            if (_texts == null)
            {
                _texts = TextLoader.LoadTextFromResourceAsJson(CONFIG_RESOURCE) ?? new Dictionary<string, object>();
            }

            object value;
            if (!_texts.TryGetValue(key, out value) || value == null)
            {
                return null;
            }
            return value.ToString();
        }

        private static EnvironmentType ReadEnvironment()
        {
            string name = Environment.GetEnvironmentVariable(ENVIRONMENT_VARIABLE);
            if (string.IsNullOrEmpty(name))
            {
                return DEFAULT_ENVIRONMENT;
            }

            EnvironmentType environment;
            if (Enum.TryParse(name, true, out environment) && Enum.IsDefined(typeof(EnvironmentType), environment))
            {
                return environment;
            }

            Debug.LogWarning(string.Format("Unknown {0} '{1}', using {2}", ENVIRONMENT_VARIABLE, name, DEFAULT_ENVIRONMENT));
            return DEFAULT_ENVIRONMENT;
        }
    }
}
