/*
 * A MonoBehaviour that outlives scene loads and forwards Unity's Awake, Start, Update and pause
 * callbacks to registered ILifeCycleReceiver objects in the order they were added. In Awake it
 * renames its GameObject, adds a GoogleAdIdReceiver component and registers itself as
 * Tracking.lifeCycleDispatcher. Receivers added after a callback has already run do not get that
 * callback later.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Tracking.Parameters;

namespace Alsanor.Tracking
{
    public class TrackingLifeCycleDispatcher : MonoBehaviour
    {
        private const string GAME_OBJECT_NAME = "TrackingLifeCycle";
        private List<ILifeCycleReceiver> _receivers = new List<ILifeCycleReceiver>();

        private void Awake()
        {
            // Keeps the receivers getting Update and pause calls after a scene change.
            DontDestroyOnLoad(gameObject);
            transform.name = GAME_OBJECT_NAME;

            gameObject.AddComponent<GoogleAdIdReceiver>();
            
            Tracking.lifeCycleDispatcher = this;
            // Only receivers added before this component's Awake get Awake.
            for (var i = 0; i < _receivers.Count; i++)
            {
                var receiver = _receivers[i];
                receiver.Awake();
            }
        }

        private void Start()
        {
            for (var i = 0; i < _receivers.Count; i++)
            {
                var receiver = _receivers[i];
                receiver.Start();
            }
        }

        private void Update()
        {
            var delta = Time.deltaTime;
            // The count is read once per frame, so a receiver added during Update is first called
            // in the next frame.
            for (int i = 0, num = _receivers.Count; i < num; i++)
            {
                var receiver = _receivers[i];
                receiver.Update(delta);
            }
        }

        private void OnApplicationPause(bool paused)
        {
            for (var i = 0; i < _receivers.Count; i++)
            {
                var receiver = _receivers[i];
                receiver.OnApplicationPause(paused);
            }
        }

        public void AddReceiver(ILifeCycleReceiver receiver)
        {
            _receivers.Add(receiver);
        }

        public void RemoveReceiver(ILifeCycleReceiver receiver)
        {
            _receivers.Remove(receiver);
        }
    }

}
