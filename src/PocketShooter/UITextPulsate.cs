using System.Collections;

using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Makes a text swell to Scale and back over Duration seconds, each frame, until Reset puts it
    /// back at its size.
    /// </summary>
    public class UITextPulsate : MonoBehaviour
    {
        public float Scale = 1.2f;
        public float Duration = 0.5f;

        public void Pulsate()
        {
            StopAllCoroutines();
            StartCoroutine(Pulse());
        }

        public void Reset()
        {
            StopAllCoroutines();
            transform.localScale = Vector3.one;
        }

        private IEnumerator Pulse()
        {
            for (float time = 0f; ; time += Time.deltaTime)
            {
                float swell = Mathf.Abs(Mathf.Sin(Mathf.PI * time / Duration));
                transform.localScale = Vector3.one * (1f + (Scale - 1f) * swell);
                yield return null;
            }
        }
    }
}
