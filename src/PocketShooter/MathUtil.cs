using UnityEngine;

namespace PocketShooter
{
    public static class MathUtil
    {
        public static bool AlmostEqual(float a, float b)
        {
            return Mathf.Abs(a - b) < 0.0001f;
        }

        /// <summary>
        /// Moves the value toward the target by the factor, as Mathf.Lerp does.
        /// </summary>
        public static void LerpTo(ref float value, float target, float factor)
        {
            value = Mathf.Lerp(value, target, factor);
        }
    }
}
