/*
 * Runs a frame-by-frame state machine that simulates a recurring storm by driving the global fog
 * and the Light on this object. With lightning on, Incoming thickens the fog while flashing,
 * Chilltime holds it and keeps flashing, and Outgoing clears it before Incoming starts again. With
 * noLightning set, Incoming hands over at once to Blizzard, which thickens the fog without
 * flashes; Chilltime02 then holds it, and Outgoing02 clears it for a random time before returning
 * to Incoming. Every state shares resetTimer, and every transition resets it. Particles play while
 * the fog is thick and stop when the hold ends.
 */
using UnityEngine;

namespace PocketShooter {
    public class Stormgeneratorz : MonoBehaviour
    {
        //global settings, colours, and stuff
        public float fogFar = 30;
        public float fogClose = 0.1f;
        public float fogInTime = 12;
        public float fogOutTime = 12;
        public float fogPauseTime = 6;
        public Color fogColour;
        public ParticleSystem[] particles;
        float changeTime;
        float restartTime;

        //timer for resetting
        float resetTimer;

        //lightning stuff
        public bool noLightning;
        public float lightningMinOnTime = 0.1f;
        public float lightningMaxOnTime = 0.35f;
        public float lightningMinOffTime = 0.35f;
        public float lightningMaxOffTime = 3f;
        public Color lightningColour;

        //states for the state machine
        public enum State
        {
            Incoming,
            Chilltime,
            Outgoing,
            Lightning,
            Blizzard,
            Chilltime02,
            Outgoing02
        }

        public State state;

        /// <summary>
        /// Range in seconds, min in x and max in y, from which Outgoing02 picks its length.
        /// </summary>
        public Vector2 minMaxRestartTime = new Vector2(1.0f, 4.0f);

        // Use this for initialization
        void Start()
        {
            RenderSettings.fogColor = fogColour;
            RenderSettings.fog = true;

            // Start gives the light its flash colour; the states only switch the light on and off.
            light.color = lightningColour;

            state = State.Incoming;

            // Particles are stopped here, so they start only in Incoming or Blizzard.
            foreach(ParticleSystem particle in particles)
            {
                particle.Stop();
            }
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
                case State.Lightning:
                    UpdateLightning();
                    break;
                case State.Blizzard:
                    Blizzard();
                    break;
                case State.Chilltime02:
                    UpdateChilltime02();
                    break;
                case State.Outgoing02:
                    UpdateOutgoing02();
                    break;
            }

        }

        void UpdateIncoming()
        {
            if (noLightning) {
                // The rest of this method still runs for this frame, so Blizzard begins with the
                // fog end at fogFar and resetTimer already one frame in.
                state = State.Blizzard;
                resetTimer = 0;
            } else {
                UpdateLightning();
            }

            foreach(ParticleSystem particle in particles)
            {
                if (!particle.isPlaying)
                    particle.Play();
            }

            // Lerp clamps its t to 0..1. Example: fogFar 30, fogClose 0.1 and fogInTime 12 give a
            // fog end of 15.05 at 6 seconds.
            RenderSettings.fogEndDistance = Mathf.Lerp(fogFar, fogClose, resetTimer / fogInTime);

            resetTimer += Time.deltaTime;

            if (resetTimer >= fogInTime)
            {
                state = State.Chilltime;
                resetTimer = 0;
            }

        }

        void UpdateChilltime()
        {
            UpdateLightning();

            resetTimer += Time.deltaTime;

            if (resetTimer >= fogPauseTime)
            {
                state = State.Outgoing;
                resetTimer = 0;

                // A flash still on is turned off, as fog-out does not flash.
                light.enabled = false;
                RenderSettings.fogColor = fogColour;

                foreach(ParticleSystem particle in particles)
                {
                    particle.Stop();
                }
                
            }

        }

        void UpdateOutgoing()
        {

            RenderSettings.fogEndDistance = Mathf.Lerp(fogClose, fogFar, resetTimer / fogOutTime);

            resetTimer += Time.deltaTime;

            if (resetTimer >= fogOutTime)
            {
                state = State.Incoming;
                resetTimer = 0;
            }
        }

        void UpdateLightning()
        {
            // Flashes only while the fog end is within fogFar plus 0.1. Each toggle schedules the
            // next one at a random delay; Mathf.Max turns an inverted min/max pair into the min
            // value. While the light is on, the fog takes the lightning colour.
            if (RenderSettings.fogEndDistance <= fogFar + 0.1f && Time.time > changeTime)
            {
                light.enabled = !light.enabled;
                if (light.enabled)
                {
                    changeTime = Time.time + Random.Range(lightningMinOnTime, Mathf.Max(lightningMinOnTime, lightningMaxOnTime));
                    RenderSettings.fogColor = lightningColour;
                }
                else
                {
                    changeTime = Time.time + Random.Range(lightningMinOffTime, Mathf.Max(lightningMinOffTime, lightningMaxOffTime));
                    RenderSettings.fogColor = fogColour;
                }

            }
        }

        void Blizzard()
        {
            // The distance check is met at the start of Blizzard, because UpdateIncoming has just
            // set the fog end to fogFar.
            if (RenderSettings.fogEndDistance <= fogFar + 0.1f) {
                foreach(ParticleSystem particle in particles)
                {
                    if (!particle.isPlaying)
                        particle.Play();
                }
            }

            RenderSettings.fogEndDistance = Mathf.Lerp(fogFar, fogClose, resetTimer / fogInTime);

            resetTimer += Time.deltaTime;

            if (resetTimer >= fogInTime)
            {
                state = State.Chilltime02;
                resetTimer = 0;
            }
        }

        void UpdateChilltime02()
        {
            resetTimer += Time.deltaTime;

            if (resetTimer >= fogPauseTime)
            {
                state = State.Outgoing02;
                resetTimer = 0;

                // The restart time is picked once here, before Outgoing02 begins.
                RandomRestartTimeNumber();

                foreach(ParticleSystem particle in particles)
                {
                    particle.Stop();
                }
            }
        }

        void RandomRestartTimeNumber()
        {
            restartTime = Random.Range(minMaxRestartTime.x, minMaxRestartTime.y);
        }

        void UpdateOutgoing02()
        {
            RenderSettings.fogEndDistance = Mathf.Lerp(fogClose, fogFar, resetTimer / fogOutTime);

            resetTimer += Time.deltaTime;

            // This ends on restartTime, not fogOutTime. With the defaults, restartTime 3 and
            // fogOutTime 12 give t = 0.25, so the fog end has reached about 7.6 when Incoming sets
            // it back to fogFar.
            if (resetTimer >= restartTime)
            {
                state = State.Incoming;
                resetTimer = 0;
            }
        }
    }
}
