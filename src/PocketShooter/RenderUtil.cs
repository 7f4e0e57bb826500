using UnityEngine;

namespace PocketShooter
{
    public static class RenderUtil
    {
        /// <summary>
        /// Turns light probe lighting on or off for every renderer of the type below the object,
        /// inactive ones included.
        /// </summary>
        public static void SetUseLightProbesForRenderComponentChildren<T>(GameObject gameObject, bool useLightProbes) where T : Renderer
        {
            foreach (T renderer in gameObject.GetComponentsInChildren<T>(true))
            {
                renderer.useLightProbes = useLightProbes;
            }
        }

        /// <summary>
        /// Turns the overdraw view on or off for every shader, through the global flag they read.
        /// </summary>
        public static void SetOverdrawVisualizer(bool enabled)
        {
            Shader.SetGlobalFloat("_OverdrawVisualizer", enabled ? 1f : 0f);
        }

        /// <summary>
        /// The cheaper look: no renderer in the scene takes light probe lighting any more.
        /// </summary>
        public static void SwapToSimpleVisuals()
        {
            foreach (Renderer renderer in Object.FindObjectsOfType(typeof(Renderer)))
            {
                renderer.useLightProbes = false;
            }
        }
    }
}
