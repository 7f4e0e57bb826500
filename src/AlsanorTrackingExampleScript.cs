/*
 * Shows how to use the tracking API. Awake sets the host, adds a parameter provider and hooks the
 * session start and end callbacks. Start begins the round tracker's lifecycle, and the first
 * Update tracks one lost round. Two GUI buttons switch session tracking on and off.
 */
using System.Collections.Generic;

using UnityEngine;
using Alsanor.Tracking;

public class AlsanorTrackingExampleScript : MonoBehaviour
{
    /// <summary>
    /// Adds a fixed key to every tracked event through the provider hook.
    /// </summary>
    private class StandardParameters : Alsanor.Tracking.Parameters.IParameterProvider
    {

        public void AddParameters(Dictionary<string,object> data)
        {
            data["myKey"] = "myValue";
        }
    }

    private bool wasRoundTrackingTested = false;
    private object _importantData;


    void Awake() {
        // Replace this line to match the required tracking host:
        Tracking.Init("test.tracking.example/w");
        Tracking.AddParameterProvider(new StandardParameters());
        Tracking.onSessionStart = OnSessionStart;
        Tracking.onSessionEnd = OnSessionEnd;
    }

    void Start()
    {
        // This runs in Start, after Awake has initialised tracking.
        Tracking.roundTracker.StartLifecycle(Tracking.persistentDataPath);
    }

    void Update() {
        //simulate lost round tracking
        if (_importantData == null)
        {
            // This is set on the first frame, so a session start raised before then is skipped by
            // OnSessionStart.
            _importantData = new object();
        }

        //test round tracking
        if(!wasRoundTrackingTested)
        {
            Tracking.roundTracker.TrackStartOfRound(1, "levelName", null);
            // Blocks the main thread for 2500 ms so the round has a measurable length.
            System.Threading.Thread.Sleep(2500);
            Tracking.roundTracker.TrackEndOfRound(1, "levelName", 100, RoundTracker.RoundOutcome.RoundLost, null);
            wasRoundTrackingTested = true;
        }
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 100), "Tracking ON"))
        {
            Tracking.sessionTrackerState = SessionTracker.TrackingStateId.TrackingOn;
        }

        if (GUI.Button(new Rect(100, 250, 100, 100), "Tracking OFF"))
        {
            Tracking.sessionTrackerState = SessionTracker.TrackingStateId.TrackingOff;
        }
    }

    /// <summary>
    /// Returns false to cancel the event and true to send it with the added key.
    /// </summary>
    bool OnSessionStart(Dictionary<string, object> data)
    {
        //skip sending of session start event and back out
        if (_importantData == null)
        {
            return false;
        }

        data["my_session_start_parameter"] = "my_value_1";
        return true;
    }

    void OnSessionEnd(Dictionary<string, object> data)
    {
        data["my_session_end_parameter"] = "my_value_2";
    }
}
