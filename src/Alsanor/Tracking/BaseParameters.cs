using System.Collections.Generic;
using UnityEngine;
using Alsanor.Tracking.Parameters;

namespace Alsanor.Tracking
{
    /// <summary>
    /// Adds the device and app parameters to every call: device model, OS version, language, app
    /// version and build, advertising id, network status, and the user ids once they are set. The
    /// Android values are read through JNI, so they are only asked for on Android; the Apple ad id
    /// only on iOS.
    /// </summary>
    public class BaseParameters : ILifeCycleReceiver, IParameterProvider
    {
        public string facebookUserId { private get; set; }
        public string sbsUserId { private get; set; }

        public void AddParameters(Dictionary<string, object> data)
        {
            data["os_version"] = Parameters.OperatingSystem.version;
            data["language"] = Language.SystemLanguageISOCode();
            data["network"] = NetworkStatus.status.ToString();

            if (Application.platform == RuntimePlatform.Android)
            {
                data["device"] = Parameters.DeviceType.type;
                data["app_version"] = BundleVersion.version;
                data["build"] = BuildVersion.version;
                AddIfSet(data, "ad_id", GoogleAdId.adId);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                AddIfSet(data, "ad_id", AppleAdId.adId);
            }

            AddIfSet(data, "facebook_id", facebookUserId);
            AddIfSet(data, "sbs_id", sbsUserId);
        }

        private static void AddIfSet(Dictionary<string, object> data, string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                data[key] = value;
            }
        }

        public void Awake() { }

        public void Start() { }

        public void Update(float deltaTime) { }

        public void OnApplicationPause(bool paused) { }
    }
}
