using System;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Memory and scene figures for the log around level loads, and freeing what is no longer
    /// used.
    /// </summary>
    public static class PerformanceUtil
    {
        public static void PrintMemoryStats()
        {
            PSDebug.Log("memory: {0} KB managed", GC.GetTotalMemory(false) / 1024);
        }

        public static void PrintUnityStats()
        {
            PSDebug.Log("scene: {0} game objects, frame {1}", UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Length, Time.frameCount);
        }

        public static void FreeResources()
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
    }
}
