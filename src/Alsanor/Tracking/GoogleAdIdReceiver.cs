using UnityEngine;
using Alsanor.Tracking.Parameters;

namespace Alsanor.Tracking
{
    /// <summary>
    /// Sits on the tracking life cycle object. The Android plugin sends the advertising id to it by
    /// method name, like the store callbacks; off Android nothing calls it and the id stays null.
    /// </summary>
    public class GoogleAdIdReceiver : MonoBehaviour
    {
        public void OnGoogleAdIdReceived(string adId)
        {
            GoogleAdId.adId = adId;
        }
    }
}
