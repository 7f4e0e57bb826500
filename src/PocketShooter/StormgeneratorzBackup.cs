/*
 * Plays a single storm: the fog thickens while a white light flashes at random intervals, then
 * holds for fogChill seconds and clears. After that, the None state disables the component. Start
 * sets the fog colour and switches fog on. All states share resetTimer, and each transition resets
 * it.
 */
using UnityEngine;

namespace PocketShooter {
public class StormgeneratorzBackup : MonoBehaviour
{
    //global settings, colours, and stuff
    public float fogFar = 30;
    public float fogClose = 0.1f;
    public float fogInTime = 12;
    public float fogOutTime = 12;
    public float fogChill = 6;
    public Color fogColours;
    float changeTime;

    //timer for resetting
    float resetTimer;

    //lightning stuff
    public float lightningMinOnTime = 0.1f;
    public float lightningMaxOnTime = 0.35f;
    public float lightningMinOffTime = 0.35f;
    public float lightningMaxOffTime = 3f;

    //states for the state machine
    public enum State
    {
        /// <summary>
        /// Reaching None makes Update disable the component. Running another storm needs state set
        /// back to Incoming and the component enabled again.
        /// </summary>
        None,
        Incoming,
        Chilltime,
        Outgoing,
    }

    public State state;


    // Use this for initialization
    void Start()
    {
        RenderSettings.fogColor = fogColours;
        RenderSettings.fog = true;

        light.color = Color.white;

        state = State.Incoming;

    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case State.Incoming:
                UpdateIncoming();
                break;
            case State.Chilltime:
                UpdateChilltime();
                break;
            case State.Outgoing:
                UpdateOutgoing();
                break;
            default:
                this.enabled = false;
                break;

        }

    }

    void UpdateIncoming()
    {
        // Same flash rule as in Stormgeneratorz: flashes only while the fog end is within fogFar
        // plus 0.1, each toggle waiting a random time, with the fog white during a flash.
        if (RenderSettings.fogEndDistance <= fogFar + 0.1f && Time.time > changeTime)
        {
            light.enabled = !light.enabled;
            if (light.enabled)
            {
                changeTime = Time.time + Random.Range(lightningMinOnTime, Mathf.Max(lightningMinOnTime, lightningMaxOnTime));
                RenderSettings.fogColor = Color.white;
            }
            else
            {
                changeTime = Time.time + Random.Range(lightningMinOffTime, Mathf.Max(lightningMinOffTime, lightningMaxOffTime));
                RenderSettings.fogColor = fogColours;
            }

        }

        // Example: with the defaults, the fog end goes from 30 down to 0.1 over 12 seconds.
        RenderSettings.fogEndDistance = Mathf.Lerp(fogFar, fogClose, resetTimer / fogInTime);

        resetTimer += Time.deltaTime;

        if (resetTimer >= fogInTime)
        {
            state = State.Chilltime;
            resetTimer = 0;

            // A flash still on when the fog-in ends is turned off, as no later state flashes.
            light.enabled = false;
            RenderSettings.fogColor = fogColours;
        }

    }

    void UpdateChilltime()
    {
        resetTimer += Time.deltaTime;

        if (resetTimer >= fogChill)
        {
            state = State.Outgoing;
            resetTimer = 0;
        }
    }

    void UpdateOutgoing()
    {

        // Fog clears with no flashes, because the fog-in end already switched the light off.
        RenderSettings.fogEndDistance = Mathf.Lerp(fogClose, fogFar, resetTimer / fogOutTime);

        resetTimer += Time.deltaTime;

        if (resetTimer >= fogOutTime)
        {
            state = State.None;
            resetTimer = 0;
        }
    }
}
}
