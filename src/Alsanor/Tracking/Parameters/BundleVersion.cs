/*
 * Reads the Android app's versionName string through Unity's Java bridge on first access and
 * caches it. Later reads skip the Java calls; a null versionName would not be cached and would be
 * read again.
 */
using UnityEngine;

namespace Alsanor.Tracking.Parameters
{
    public static class BundleVersion
    {
        private static string _version;

        public static string version
        {
            get
            {
                if (_version == null)
                {
                    _version = GetValueNative();
                }

                return _version;
            }
        }

        private static string GetValueNative()
        {
            var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
            var packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            var packageName = currentActivity.Call<string>("getPackageName");
            // The flags argument 0 requests only the basic package info, which includes
            // versionName.
            var info = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
            
            return info.Get<string>("versionName");
        }
    }
}
