using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Watches the distance from its object to the player and tells, per range, when the player comes
    /// within it. The delegates start empty so handlers can be added with +=.
    /// </summary>
    public class TrackPlayerRange : MonoBehaviour
    {
        public enum Range
        {
            Dispatch
        }

        public readonly Dictionary<Range, Action> OnDetected = new Dictionary<Range, Action>
        {
            { Range.Dispatch, () => { } }
        };

        private readonly Dictionary<Range, float> _ranges = new Dictionary<Range, float>();
        private readonly HashSet<Range> _detected = new HashSet<Range>();

        /// <summary>
        /// Sets the range at which the player is dispatched, such as a spawner's spawn range.
        /// </summary>
        public void Init(int dispatchRange)
        {
            _ranges[Range.Dispatch] = dispatchRange;
        }

        private void Update()
        {
            FriendlyUnitTracker tracker = GameplaySingletons.Get<FriendlyUnitTracker>();
            if (tracker == null || tracker.Player == null)
            {
                return;
            }

            float distance = Vector3.Distance(tracker.Player.transform.position, transform.position);
            foreach (KeyValuePair<Range, float> range in _ranges)
            {
                if (distance <= range.Value && _detected.Add(range.Key))
                {
                    OnDetected[range.Key]();
                }
                else if (distance > range.Value)
                {
                    _detected.Remove(range.Key);
                }
            }
        }
    }
}
