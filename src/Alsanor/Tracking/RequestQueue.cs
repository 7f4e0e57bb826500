/*
 * Keeps pending tracking URLs in a list that is loaded from and written to a file named
 * requestQueue under the given directory. Init must run before any other call, or _persistentData
 * is null. Every operation takes the same lock, so the game thread and the sender worker can share
 * one instance. Enqueue and Dequeue change only the in-memory list, and Write or Clear saves it to
 * disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alsanor.Tracking.Tools;

namespace Alsanor.Tracking
{
    public class RequestQueue : IRequestQueue
    {
        public const string PERSISTENT_DATA_FILENAME = "requestQueue";

        /// <summary>
        /// Caps the list length; Enqueue drops new URLs once 500 are held.
        /// </summary>
        public const int MAX_NUM_CALLS = 500;
        /// <summary>
        /// System.Object, used only as a lock target.
        /// </summary>
        readonly object _lock = new Object();
        private PersistentData<List<string>> _persistentData;

        public void Init(string path)
        {
            path = Path.Combine(path, PERSISTENT_DATA_FILENAME);

            lock (_lock)
            {
                _persistentData = new PersistentData<List<string>>(path);
                _persistentData.Load();
            }
        }

        public void Enqueue(string url)
        {
            lock (_lock)
            {
                // With 500 entries held, the 501st URL is logged and dropped rather than evicting
                // an older one.
                if (_persistentData.data.Count >= MAX_NUM_CALLS)
                {
                    Log.Warning("REQUEST QUEUE : REACHED MAX NUM ENTRIES ("+MAX_NUM_CALLS+"). DISCARDING NEW ENTRY.");
                    return;
                }

                _persistentData.data.Add(url);
            }
        }

        public bool Dequeue(string url)
        {
            lock (_lock)
            {
                // List.Remove deletes the first entry equal to url and returns false if none
                // matches.
                return _persistentData.data.Remove(url);
            }
        }

        public string Peak()
        {
            lock (_lock)
            {
                // Returns the oldest entry, or null when the list is empty, which callers treat as
                // empty.
                return _persistentData.data.Count > 0 ? _persistentData.data[0] : null;
            }
        }

        public void Write()
        {
            lock (_lock)
            {
                _persistentData.Write();
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _persistentData.data.Clear();
                // Unlike the other changes, Clear saves the emptied list to disk at once.
                _persistentData.Write();
            }
        }

        public int Count()
        {
            lock (_lock)
            {
                return _persistentData.data.Count;
            }
        }
    }

}
