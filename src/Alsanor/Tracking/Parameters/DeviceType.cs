/*
 * Returns the Android device model from android.os.Build.MODEL, reading it once through the Java
 * bridge and caching it in _type.
 */
using UnityEngine;

namespace Alsanor.Tracking.Parameters
{
    public static class DeviceType
    {
        private static string _type;

        public static string type
        {
            get
            {
                if (_type == null)
                {
                    _type = GetNativeType();
                }
                return _type;
            }
        }

        private static string GetNativeType()
        {
            var android = new AndroidJavaClass("android.os.Build");
            return android.GetStatic<string>("MODEL");
        }
    }
}
