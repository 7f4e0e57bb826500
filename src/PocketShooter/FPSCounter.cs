using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Measures the frame rate of each frame while it runs: the highest, the lowest and the
    /// average since it started, shared through the static values.
    /// </summary>
    public class FPSCounter : MonoBehaviour
    {
        public static float MaxFPS { get; private set; }
        public static float MinFPS { get; private set; }
        public static float AvgFPS { get; private set; }

        private int _frames;
        private float _seconds;

        void Update()
        {
            float fps = 1f / Time.unscaledDeltaTime;
            MaxFPS = _frames == 0 ? fps : Mathf.Max(MaxFPS, fps);
            MinFPS = _frames == 0 ? fps : Mathf.Min(MinFPS, fps);

            _frames++;
            _seconds += Time.unscaledDeltaTime;
            AvgFPS = _frames / _seconds;
        }
    }
}
