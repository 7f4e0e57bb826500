using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// A glow that swells from its size to Scale times it while it fades out, over Duration
    /// seconds; then it raises OnEffectOver.
    /// </summary>
    public class UIFXGlowScaleFade : MonoBehaviour
    {
        public Graphic Glow;
        public float Scale = 2f;
        public float Duration = 0.5f;

        public event Action OnEffectOver = () => { };

        void OnValidate()
        {
            PSAssert.IsNotNull(Glow);
        }

        public void PerformEffect()
        {
            StartCoroutine(Effect());
        }

        private IEnumerator Effect()
        {
            var color = Glow.color;
            for (float time = 0f; time < Duration; time += Time.deltaTime)
            {
                float progress = time / Duration;
                Glow.transform.localScale = Vector3.one * Mathf.Lerp(1f, Scale, progress);
                color.a = 1f - progress;
                Glow.color = color;
                yield return null;
            }

            Glow.transform.localScale = Vector3.one * Scale;
            color.a = 0f;
            Glow.color = color;
            OnEffectOver();
        }
    }
}
