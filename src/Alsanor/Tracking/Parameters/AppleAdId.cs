/*
 * Exposes an ad id that is read once through GetValueNative and then cached in _id; a null result
 * would be fetched again on every read.
 */
using UnityEngine;

namespace Alsanor.Tracking.Parameters
{
    public class AppleAdId
    {
        private static string _id;

        public static string adId
        {
            get
            {
                if (_id == null)
                {
                    _id = GetValueNative();
                }

                return _id;
            }
        }

        private static string GetValueNative()
        {
            return "";
        }
    }
}
