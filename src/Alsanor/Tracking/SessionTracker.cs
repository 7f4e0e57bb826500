using System.Collections.Generic;
using System.IO;
using Alsanor.Threadsafe;
using Alsanor.Tracking.Constants;
using Alsanor.Tracking.Parameters;
using Alsanor.Tracking.Tools;

namespace Alsanor.Tracking
{
    /// <summary>
    /// Tracks the app's sessions: the install on the first ever run, a session start when the app
    /// starts or resumes, a session end when it pauses, and the switch of the tracking state. While
    /// tracking is off it sends none of its own calls. Every call carries the current session id.
    /// The engine may deliver Start before Init; the session start is then sent on the first Update
    /// after Init.
    /// </summary>
    public class SessionTracker : ILifeCycleReceiver, IParameterProvider
    {
        private const string PERSISTENT_DATA_FILENAME = "session";

        public enum TrackingStateId
        {
            TrackingOn,
            TrackingOff,
        }

        /// <summary>
        /// Returning false drops the session start call; keys added to the data are sent with it.
        /// </summary>
        public delegate bool SessionStartCallback(Dictionary<string, object> data);

        public delegate void SessionEndCallback(Dictionary<string, object> data);

        public SessionStartCallback onSessionStart { private get; set; }
        public SessionEndCallback onSessionEnd { private get; set; }

        public TrackingStateId trackingState
        {
            set
            {
                if (value == _trackingState)
                {
                    return;
                }

                // The stop call is sent before tracking goes off and the start call after it is
                // back on, so both reach the server.
                if (value == TrackingStateId.TrackingOff)
                {
                    Track(CallId.TRACKING_STOP, new Dictionary<string, object>());
                    _trackingState = value;
                }
                else
                {
                    _trackingState = value;
                    Track(CallId.TRACKING_START, new Dictionary<string, object>());
                }
            }
        }

        private readonly TrackingCore _trackingCore;
        private TrackingStateId _trackingState = TrackingStateId.TrackingOn;
        private PersistentData<List<string>> _installData;
        private bool _isInitialized;
        private bool _sessionStartPending;
        private long _sessionId;

        public SessionTracker(TrackingCore trackingCore)
        {
            _trackingCore = trackingCore;
        }

        /// <summary>
        /// The install is remembered in a file under the given directory, so it is sent once. Init
        /// runs before the sender has its queue, so the calls wait for Start or the next Update.
        /// </summary>
        public void Init(string persistentDataPath)
        {
            _installData = new PersistentData<List<string>>(Path.Combine(persistentDataPath, PERSISTENT_DATA_FILENAME));
            _installData.Load();
            _isInitialized = true;
        }

        public void AddParameters(Dictionary<string, object> data)
        {
            data["session"] = _sessionId;
        }

        public void Awake() { }

        public void Start()
        {
            StartSession();
        }

        public void Update(float deltaTime)
        {
            if (_sessionStartPending && _isInitialized)
            {
                StartSession();
            }
        }

        public void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                EndSession();
            }
            else
            {
                StartSession();
            }
        }

        private void StartSession()
        {
            if (!_isInitialized)
            {
                _sessionStartPending = true;
                return;
            }

            _sessionStartPending = false;
            _sessionId = (long) Time.EpochTime();

            if (_installData.data.Count == 0)
            {
                Track(CallId.APP_INSTALL, new Dictionary<string, object>());
                _installData.data.Add(CallId.APP_INSTALL);
                _installData.Write();
            }

            var data = new Dictionary<string, object>();
            if (onSessionStart != null && !onSessionStart(data))
            {
                Log.Info("SESSION TRACKER : SESSION START SKIPPED BY CALLBACK");
                return;
            }

            Track(CallId.SESSION_START, data);
        }

        private void EndSession()
        {
            if (!_isInitialized)
            {
                return;
            }

            var data = new Dictionary<string, object>();
            if (onSessionEnd != null)
            {
                onSessionEnd(data);
            }

            Track(CallId.SESSION_END, data);
        }

        private void Track(string callName, Dictionary<string, object> data)
        {
            if (_trackingState == TrackingStateId.TrackingOff)
            {
                return;
            }

            _trackingCore.Track(callName, data);
        }
    }
}
