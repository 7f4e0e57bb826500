/*
 * Holds one purchase receipt's fields and turns them into a string-keyed dictionary with one entry
 * per field, ready for a JSON serializer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    public class AndroidReceipt
    {
        public Dictionary<string, System.Object> User = null;
        public string Receipt = null;
        public float Price = 0.0f;
        public string Currency = null;
        public string BundleId = null;
        public string TrackingParams = null;
        public string Signature = null;

        public AndroidReceipt()
        {
        }

        /// <summary>
        /// Builds a new dictionary on each call; BundleId goes under the key "item", and null
        /// fields stay as null values.
        /// </summary>
        public Dictionary<string, System.Object> AsJson()
        {
            var json = new Dictionary<string, System.Object>();
            json.Add("user", User);
            json.Add("receipt", Receipt);
            json.Add("price", Price);
            json.Add("currency", Currency);
            json.Add("item", BundleId);
            json.Add("trackingParams", TrackingParams);
            json.Add("signature", Signature);
            return json;
        }
    }
}
