/*
 * A static entry point for tracking. It lazily builds one shared Sender, TrackingCore,
 * BaseParameters and SessionTracker, links them together, and forwards Track calls to the core.
 * Init should run first. It creates the data folder, starts the core with the host name, points
 * the request queue and session tracker at that folder, and registers the base and session
 * parameter providers. Assigning the life-cycle dispatcher subscribes the parameters, session
 * tracker and sender to it.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using Alsanor.Tracking.Parameters;
using Alsanor.Tracking.Tools;

using Log = Alsanor.Tracking.Tools.Log;

namespace Alsanor.Tracking
{
    public static class Tracking
    {
        private const string PERSISTENT_DATA_DIRECTORY = "trk";

        /// <summary>
        /// These write-only setters create the lazily built objects on demand, so a value set
        /// before Init is kept on the same instance that Init later uses.
        /// </summary>
        public static string facebookUserId
        {
            set { baseParameters.facebookUserId = value; }
        }

        public static string sbsUserId
        {
            set { baseParameters.sbsUserId = value; }
        }

        public static SessionTracker.TrackingStateId sessionTrackerState
        {
            set { sessionTracker.trackingState = value; }
        }

        public static SessionTracker.SessionStartCallback onSessionStart
        {
            set { sessionTracker.onSessionStart = value; }
        }

        public static SessionTracker.SessionEndCallback onSessionEnd
        {
            set { sessionTracker.onSessionEnd = value; }
        }

        /// <summary>
        /// Set only by Init and null before then. The request queue and session tracker receive it
        /// during Init.
        /// </summary>
        public static string persistentDataPath { get; private set; }

        public static RoundTracker roundTracker
        {
            get
            {
                if (_roundTracker == null)
                {
                    // Built on first access with the same core that the session tracker uses.
                    _roundTracker = new RoundTracker(trackingCore);
                }

                return _roundTracker;
            }
        }

        public static TrackingLifeCycleDispatcher lifeCycleDispatcher
        {

            get { return _lifeCycleDispatcher; }

            set
            {
                // Only the first assignment takes effect. Later ones are logged as errors and
                // ignored, so the three receivers are never added to a second dispatcher.
                if (_lifeCycleDispatcher == null)
                {
                    _lifeCycleDispatcher = value;
                    _lifeCycleDispatcher.AddReceiver(baseParameters);
                    _lifeCycleDispatcher.AddReceiver(sessionTracker);
                    _lifeCycleDispatcher.AddReceiver(sender);
                }
                else
                {
                    Log.Error("TRACKING : LIFECYCLEDISPATCHER IS ALREADY SET");
                }
            }
        }

        private static RoundTracker _roundTracker;
        private static TrackingLifeCycleDispatcher _lifeCycleDispatcher;

        private static Sender sender
        {
            get
            {
                if (_sender == null)
                {
                    _sender = new Sender();
                }

                return _sender;
            }
        }

        public static BaseParameters baseParameters
        {
            get
            {
                if (_baseParameters == null)
                {
                    _baseParameters = new BaseParameters();
                }

                return _baseParameters;
            }
        }

        public static SessionTracker sessionTracker
        {
            get
            {
                if (_sessionTracker == null)
                {
                    _sessionTracker = new SessionTracker(trackingCore);
                }

                return _sessionTracker;
            }
        }

        private static TrackingCore trackingCore
        {
            get
            {
                if (_trackingCore == null)
                {
                    // Building the core reads the sender property, so the sender is always created
                    // before the core.
                    _trackingCore = new TrackingCore(sender);
                }

                return _trackingCore;
            }
        }
      
        private static Sender _sender;
        private static BaseParameters _baseParameters;
        private static SessionTracker _sessionTracker;
        private static TrackingCore _trackingCore;

        public static void Init(string hostName)
        {
            // Uses a new default RequestQueue when the caller does not supply one.
            Init(hostName, new RequestQueue());
        }

        public static void Init(string hostName, IRequestQueue requestQueue)
        {
            Log.Info("TRACKING : INITIALIZING " + hostName);
            // This runs first because persistentDataPath must be set before the queue and session
            // tracker are initialized below.
            InitPersistentDataDirectory();
            trackingCore.Init(hostName);
            requestQueue.Init(persistentDataPath);
            sessionTracker.Init(persistentDataPath);
            // The queue is initialized with the data path before it is handed to the sender.
            sender.Init(requestQueue);
            AddParameterProvider(baseParameters);
            AddParameterProvider(sessionTracker);
        }

        /// <summary>
        /// The event name and data go unchanged to the shared core, which is created here if Init
        /// has not run.
        /// </summary>
        public static void Track(string callName, Dictionary<string, object> data)
        {
            trackingCore.Track(callName, data);
        }

        public static void TrackOnce(string callName, Dictionary<string, object> data)
        {
            Log.Error("TRACK ONCE NOT IMPLEMENTED YET");
        }

        public static void AddParameterProvider(IParameterProvider provider)
        {
            trackingCore.AddParameterProvider(provider);
        }

        public static void RemoveParameterProvider(IParameterProvider provider)
        {
            trackingCore.RemoveParameterProvider(provider);
        }

        private static void InitPersistentDataDirectory()
        {
            // This resolves to a "trk" folder under Unity's per-user persistent data path, for
            // example <persistentDataPath>/trk.
            persistentDataPath = Path.Combine(Application.persistentDataPath, PERSISTENT_DATA_DIRECTORY);
            if (!System.IO.File.Exists(persistentDataPath))
            {
                Directory.CreateDirectory(persistentDataPath);
            }
        }
    }
}
