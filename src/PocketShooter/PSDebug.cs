using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Game logging on the engine console. The format arguments are applied only when given, so a
    /// message holding braces logs as it is.
    /// </summary>
    public static class PSDebug
    {
        public static void Log(string format, params object[] args)
        {
            Debug.Log(Format(format, args));
        }

        public static void Log(PSDebugCategory category, PSDebugColor color, string format, params object[] args)
        {
            Debug.Log("[" + category + "] " + Format(format, args));
        }

        public static void LogInfo(string format, params object[] args)
        {
            Debug.Log(Format(format, args));
        }

        public static void LogWarning(string format, params object[] args)
        {
            Debug.LogWarning(Format(format, args));
        }

        public static void LogError(string format, params object[] args)
        {
            Debug.LogError(Format(format, args));
        }

        internal static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
