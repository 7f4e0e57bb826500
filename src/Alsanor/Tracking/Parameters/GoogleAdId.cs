/*
 * Holds the Google ad id; any code can set or read it.
 */
using UnityEngine;

namespace Alsanor.Tracking.Parameters
{
    public class GoogleAdId
    {
        public static string adId { get; set; }
    }
}
