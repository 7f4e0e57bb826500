// Stand-in for the Unity engine's Application, Resources, Debug and device information.
// Settings: PERSISTENT_DATA_PATH (folder for saved data, default ./persistent-data),
// GAME_RESOURCES_PATH (the Assets/Resources folder, default: found above the working or program folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Answers the engine's static queries from the host process. Level loads only set pending
    /// fields on Scene, Resources caches each loaded object under its type name and path, and
    /// device queries return fixed values or the host machine's values.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        Vietnamese, Hungarian
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "persistent-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The folder that holds Resources (the project's Assets folder).
        public static string dataPath { get { return Path.GetDirectoryName(Resources.Root.TrimEnd('/', '\\')); } }

        /// <summary>
        /// These are fixed values, whereas Unity reports the actual platform and the device's
        /// language.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string unityVersion { get { return "4.6.0f3"; } }
        public static bool isLoadingLevel { get { return Scene.s_PendingLevel != null; } }

        // Scenes are not shipped: a level brings no objects. The switch happens at the end of the frame.
        public static void LoadLevel(string name) { Scene.s_PendingLevel = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Scene.s_PendingLevel = name;
            Scene.s_PendingLoad = new AsyncOperation();
            return Scene.s_PendingLoad;
        }

        // Adds a level to the loaded one at the end of the frame: nothing is dropped (and the level brings nothing).
        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            var operation = new AsyncOperation();
            Scene.s_PendingAdditive.Add(operation);
            return operation;
        }

        public static string loadedLevelName { get { return Scene.s_LoadedLevelName; } }

        // No renderer: the screenshot is an empty file.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename), new byte[0]);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        internal static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
                if (!string.IsNullOrEmpty(root)) return root;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    {
                        string candidate = Path.Combine(dir.FullName, "Assets", "Resources");
                        if (Directory.Exists(candidate)) return candidate;
                    }
                return Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
            }
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // Text files come from Assets/Resources (path without its extension, as the engine names them); any other
        // asset that the project does not ship is a blank placeholder named after its path.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Objects are cached per type and path, and a cached object is reused only while it
            // has not been destroyed. In Unity a missing asset loads as null rather than as a
            // placeholder.
            string key = systemTypeInstance.FullName + ":" + path;
            Object loaded;
            if (s_Loaded.TryGetValue(key, out loaded) && loaded) return loaded;
            string file = FindFile(path);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                loaded = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            else if (systemTypeInstance == typeof(GameObject))
                loaded = GameObject.CreateAsset(Path.GetFileName(path));
            else if (typeof(Object).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract && systemTypeInstance != typeof(Object)
                     && !typeof(Component).IsAssignableFrom(systemTypeInstance) && !typeof(TextAsset).IsAssignableFrom(systemTypeInstance))
                loaded = (Object)Activator.CreateInstance(systemTypeInstance, true);
            if (loaded == null) return null;
            loaded.name = Path.GetFileName(path);
            s_Loaded[key] = loaded;
            return loaded;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var all = new List<Object>(Object.FindObjectsOfType(type));
            foreach (GameObject go in Scene.Objects.Where(o => !o.activeInHierarchy))
                all.AddRange(go.m_Components.Where(type.IsInstanceOfType));
            foreach (Object asset in s_Loaded.Values)
            {
                if (type.IsInstanceOfType(asset)) all.Add(asset);
                var go = asset as GameObject;
                if (go != null) all.AddRange(go.m_Components.Where(type.IsInstanceOfType));
            }
            return all.Distinct().ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // This operation is already done and frees nothing, unlike Unity, which unloads assets
            // that are no longer referenced.
            return new AsyncOperation { m_IsDone = true };
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }

        // No editor to pause or console to clear.
        public static void Break() { }
        public static void DebugBreak() { }
        public static void ClearDeveloperConsole() { }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
        public static string deviceModel { get { return "Desktop"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        /// <summary>
        /// With no GPU, these fixed zeros and "None" strings stand where Unity reports the graphics
        /// device.
        /// </summary>
        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "None"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable here, whereas in Unity they are read-only and follow the actual
        /// window or display.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// This is a fixed level with no setter, whereas Unity's level comes from the project's
        /// quality settings.
        /// </summary>
        static int s_Level = 2;
        public static int GetQualityLevel() { return s_Level; }
    }
}
