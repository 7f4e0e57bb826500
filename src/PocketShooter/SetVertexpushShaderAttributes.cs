using UnityEngine;

namespace PocketShooter {
    /// <summary>
    /// Purpose:	Update the settings of the Unlit Vertex Push Mesh materials.
    /// Instructions:	Attach this script on an object, any object, to change the Shader Properties of the M_UnlitVertexPushMesh Material.
    /// Usage:	Calling this script will allow us to change the shader properties of Scrolling UV for the elements of the scene.  These shaders are mostly
    ///			on the Raysteps of Live mode.
    /// Output:	Objects creating Pulsing waves on the Points to control the flow of the raysteps to a point.  These are found in the stair step segments of the scene.
    /// </summary>
    public class SetVertexpushShaderAttributes : MonoBehaviour {
        public enum Mode {
            Global,
            Specific
        }
        public Mode setMode;
        private const string FX_STRENGTH = "_Strength";
        private const string FX_OFFSET = "_Offset";
        private const string FX_SCROLLSPEED = "_ScrollSpeed";
        public float Offset = 0.0f;
        public float Strength = 1.0f;
        public float Speed = 0.25f;

        /// <summary>
        /// Start of the lifecycle.  It checks first if the value is Global, then it will do its thing.  Otherwise
        /// Specific - Assets of the individual gameobject are updated instead of the elements.
        /// </summary>
        private void Start() {
            // Runs in Start, so values apply once; inspector edits later in play have no effect.
            if (setMode == Mode.Global) {
                Shader.SetGlobalFloat(FX_STRENGTH, this.Strength);
                Shader.SetGlobalFloat(FX_OFFSET, this.Offset);
                Shader.SetGlobalFloat(FX_SCROLLSPEED, this.Speed);
            } else if (setMode == Mode.Specific) {
                // Property IDs are looked up on each Start call rather than cached, since they are
                // used only here.
                int strength = Shader.PropertyToID(FX_STRENGTH);
                int offset = Shader.PropertyToID(FX_OFFSET);
                int scrollSpeed = Shader.PropertyToID(FX_SCROLLSPEED);

                MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();

                foreach (MeshRenderer renderer in meshRenderers) {
                    // renderer.material gives each renderer its own material copy, so other users
                    // of the material keep their values.
                    renderer.material.SetFloat(strength, this.Strength);
                    renderer.material.SetFloat(offset, this.Offset);
                    renderer.material.SetFloat(scrollSpeed, this.Speed);
                }
            }
        }
    }
}
