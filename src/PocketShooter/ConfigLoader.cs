/*
 * Loads a mission's enemy configuration by building a path from the definition's level and
 * enemy_config under Assets/Resources/Levels, reading that path plus .txt and parsing it into a
 * JSONDict. If the file can't be read or parsed it returns null and sets a message naming the
 * path; on success the message is empty.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

namespace PocketShooter
{
    public static class ConfigLoader
    {
        public static JSONDict Load(MissionDefinitionBase definition, out string errorMessage)
        {
            string pathToConfig = Paths.Combine("Assets/Resources/",
                "Levels/",
                definition.level + "/",
                definition.enemy_config);

            string fileContent = TextLoader.LoadTextFromFile(string.Format("{0}.txt", pathToConfig));
            if (fileContent == null)
            {
                errorMessage = "Couldn't load config file: " + pathToConfig;
                return null;
            }

            JSONDict configAsDict = JSONDict.Parse(fileContent);
            if (configAsDict == null)
            {
                errorMessage = "Couldn't deserialize config file: " + pathToConfig;
                return null;
            }

            errorMessage = string.Empty;
            return configAsDict;
        }
    }
}
