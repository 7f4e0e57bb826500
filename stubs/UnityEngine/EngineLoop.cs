// Not an engine API: the frame loop that the Unity player runs itself. A host (host/Program.cs, the tests) drives it
// here: each Step is one frame (Start, FixedUpdate, physics, Update, coroutines, LateUpdate, end of frame, destroys,
// level loads).
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float DefaultDeltaTime = 1f / 30f;

        public static void Step() { Step(DefaultDeltaTime); }

        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            Scene.RunStarts();
            Scene.SendToAll("FixedUpdate", null);
            Physics.Simulate(Time.deltaTime);
            Coroutines.Resume(Phase.Fixed);
            Scene.SendToAll("Update", null);
            Coroutines.Resume(Phase.Update);
            Scene.SendToAll("LateUpdate", null);
            Coroutines.Resume(Phase.EndOfFrame);
            Scene.ProcessDestroys();
            Scene.ProcessLevelLoad();
        }

        // A key press (the back button is Escape): the key is down during the next frame.
        public static void PressKey(KeyCode key) { Input.s_Pressed.Add(key); }

        // Runs maxFrames frames (maxFrames < 0: no limit), paced to the wall clock.
        public static void Run(int maxFrames)
        {
            var clock = Stopwatch.StartNew();
            for (int frames = 1; maxFrames < 0 || frames <= maxFrames; frames++)
            {
                Step();
                int wait = (int)(frames * DefaultDeltaTime * 1000f - clock.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
            }
        }

        // Ends the session as the player does on quit: OnApplicationQuit, then every object is destroyed;
        // the loop is then ready for a new session.
        public static void Shutdown()
        {
            Scene.SendToAll("OnApplicationQuit", null);
            Scene.Clear();
            Coroutines.Clear();
            Time.Reset();
            Input.s_Pressed.Clear();
            Input.s_Down.Clear();
        }
    }

    public static class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static float s_TimeScale = 1f;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Mathf.Max(0f, value); } }

        internal static void Advance(float unscaled)
        {
            frameCount++;
            unscaledDeltaTime = unscaled;
            unscaledTime += unscaled;
            deltaTime = unscaled * s_TimeScale;
            time += deltaTime;
            smoothDeltaTime = frameCount == 1 ? deltaTime : Mathf.Lerp(smoothDeltaTime, deltaTime, 0.2f);
        }

        internal static void Reset()
        {
            frameCount = 0;
            deltaTime = unscaledDeltaTime = smoothDeltaTime = time = unscaledTime = 0f;
            s_TimeScale = 1f;
        }
    }
}
