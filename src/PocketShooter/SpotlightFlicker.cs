using UnityEngine;

namespace PocketShooter {
    /// <summary>
    /// Purpose:	Handle a flicker on top of the Spotlight. Modifies the spotlight on a combination of Perlin Noise.
    /// Instructions:	Attach script to an object and signal the amount of flicker and the amount of strength.
    /// Usage:	Updates the spotlight illumination
    ///			Procedural variant was removed, previously this would aggregate all of the varied attributes
    ///			based on how long it is used for, but this was removed.
    /// Output:	A Flickering spotlight from the components on the subordinate mesh renderers.
    /// </summary>
    public class SpotlightFlicker : MonoBehaviour {
        private const string FX_MULTIPLIER = "_Multiplier";
        public float flickerTime = 1f;
        public float flickerAmount = 1f;
        public bool hardFlicker = false;
        private MeshRenderer[] _meshRenderers;
        private int _materialMultiplierId;
        private float flickerLerp = 1.0f;

        /// <summary>
        /// Awake of the monobehaviour lifecycle.  This will take all subordinate MeshRenderers and store them into an array for future use in the updating.
        /// It will also take the Property from the shader as well with the Find method in the Shader with the father value put through PropertyToID.
        /// </summary>
        private void Awake() {
            // Renderers are collected once; children added after Awake do not flicker.
            _meshRenderers = GetComponentsInChildren<MeshRenderer>();
            _materialMultiplierId = Shader.PropertyToID(FX_MULTIPLIER);
        }

        /// <summary>
        /// Late update of the MonoBehaviour lifecycle, create the perlin noise and update the material of the attached renderers with the perlin noise that was generated.
        /// </summary>
        private void LateUpdate() {
            // Only the x input moves with time, so flickerAmount sets how fast the noise changes,
            // not its depth; flickerTime is not read.
            flickerLerp = Mathf.PerlinNoise(Time.time * this.flickerAmount, 0);

            //Hard flicker version.
            float flickerFactor = 0.0f;
            // Adding 1 above the 0.5 threshold drives the clamped result to 0, so hard flicker is
            // fully off there and 1 - noise below it.
            if (hardFlicker) {
                //Treat the flicker as a stair step instead of a soft flicker.
                flickerFactor = flickerLerp > 0.5f ? 1.0f : 0.0f;
            }

            foreach (MeshRenderer renderer in _meshRenderers) {
                // A noise value of 0.3 soft gives a multiplier of 0.7; noise 0.7 gives 0.3 soft
                // and 0 hard.
                renderer.material.SetFloat(_materialMultiplierId,
                Mathf.Clamp01(1 - (this.flickerLerp + flickerFactor)));
            }
        }
    }
}
