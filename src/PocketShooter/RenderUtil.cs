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
    }
}
