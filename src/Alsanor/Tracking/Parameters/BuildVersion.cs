/*
 * Reads the Android app's integer versionCode through Unity's Java bridge on first access and
 * caches it as a string. Later reads return the cached value without calling into Java again.
 */
using UnityEngine;

namespace Alsanor.Tracking.Parameters
{
    public static class BuildVersion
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
            // getPackageInfo with flags 0 asks for the basic package info of the running app's own
            // package.
            var info = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
            
            // versionCode is an int field, so for example 42 is returned as "42".
            return info.Get<int>("versionCode").ToString();
        }
    }
}
