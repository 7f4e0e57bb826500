using System;
using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// Sends an event to the listeners of its own type, in the order they were added. Listeners
    /// may add or remove listeners while an event is being sent; the change counts from the next
    /// event on.
    /// </summary>
    public static class EventMessenger
    {
        static readonly Dictionary<Type, List<KeyValuePair<Delegate, Action<GameEvent>>>> _listeners =
            new Dictionary<Type, List<KeyValuePair<Delegate, Action<GameEvent>>>>();

        public static void AddListener<T>(EventDelegate<T> listener) where T : GameEvent
        {
            List<KeyValuePair<Delegate, Action<GameEvent>>> listeners;
            if (!_listeners.TryGetValue(typeof(T), out listeners))
                _listeners[typeof(T)] = listeners = new List<KeyValuePair<Delegate, Action<GameEvent>>>();
            listeners.Add(new KeyValuePair<Delegate, Action<GameEvent>>(listener, e => listener((T)e)));
        }

        public static void RemoveListener<T>(EventDelegate<T> listener) where T : GameEvent
        {
            List<KeyValuePair<Delegate, Action<GameEvent>>> listeners;
            int index = -1;
            if (_listeners.TryGetValue(typeof(T), out listeners))
                index = listeners.FindIndex(l => l.Key.Equals(listener));
            if (index >= 0)
                listeners.RemoveAt(index);
        }

        public static void Dispatch<T>(T e) where T : GameEvent
        {
            List<KeyValuePair<Delegate, Action<GameEvent>>> listeners;
            if (!_listeners.TryGetValue(e.GetType(), out listeners))
                return;
            foreach (var listener in listeners.ToArray())
                listener.Value(e);
        }
    }
}
