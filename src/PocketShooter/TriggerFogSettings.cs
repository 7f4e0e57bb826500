/*
 * Makes a trigger zone that blends the global fog, and optionally two skybox fog floats and a
 * custom fog material, toward configured targets when a player enters. Entering captures the
 * current values as the start of the blend. LateUpdate then advances fogState by frame time
 * divided by triggerInOutTime.x and writes the interpolated values. Leaving the zone stops the
 * blend where it is; nothing blends the values back.
 */
using UnityEngine;

namespace PocketShooter {
    public class TriggerFogSettings : MonoBehaviour {
        Vector2 initialFogStartEndDistances;
        public Vector2 fogStartEndDistances = new Vector2(10f, 64f);
        public Color triggeredFogColor;
        Color initialFogColor;

        public bool triggerSkyboxFogBlend;
        public Vector2 triggerInOutTime = new Vector2(1f, 2f);
        /// <summary>
        /// When false, only the first player entry starts a blend.
        /// </summary>
        public bool retriggerable = true;
        public float skyboxFogBlendAmount = 0.5f;
        float initialFogBlendAmount;
        public bool triggerSkyboxFogGradientOffset;
        public float skyboxFogGradientOffset = 0.5f;
        float initialFogGradientOffset;

        public bool triggerCustomFogShader;
        public Material customFogShaderMaterial;
        public Vector2 customFogShaderDistances = new Vector2(10f, 64f);
        Vector2 initialFogShaderDistances;
        public float fogPreBlend;
        float initialFogPreBlend;

        bool triggered;
        bool triggeredOnce;
        /// <summary>
        /// Blend progress from 0 to 1. LateUpdate stops writing once it reaches 0.99 or more.
        /// </summary>
        float fogState;

        void Start() {
            GetInitialValues();
        }

        void LateUpdate() {
            if (triggered && fogState < 0.99f) {
                // Example: with x = 1 at 60 frames per second, each frame adds about 0.0167, so
                // the blend takes about a second. If x is 0, the division gives infinity, Clamp01
                // turns it into 1, and the targets are applied in one frame.
                fogState += Time.deltaTime / triggerInOutTime.x;
                // A final step can land between 0.99 and 1, leaving the values just short of their
                // targets.
                fogState = Mathf.Clamp01(fogState);

                RenderSettings.fogColor = Color.Lerp(initialFogColor, triggeredFogColor, fogState);
                RenderSettings.fogStartDistance = Mathf.Lerp(initialFogStartEndDistances.x, fogStartEndDistances.x, fogState);
                RenderSettings.fogEndDistance = Mathf.Lerp(initialFogStartEndDistances.y, fogStartEndDistances.y, fogState);

                if (triggerSkyboxFogBlend && RenderSettings.skybox != null)
                    RenderSettings.skybox.SetFloat("_fogBlend", Mathf.Lerp(initialFogBlendAmount, skyboxFogBlendAmount, fogState));
                if (triggerSkyboxFogGradientOffset && RenderSettings.skybox != null)
                    RenderSettings.skybox.SetFloat("_fogBlendOffset", Mathf.Lerp(initialFogGradientOffset, skyboxFogGradientOffset, fogState));

                if (triggerCustomFogShader && customFogShaderMaterial != null) {
                    customFogShaderMaterial.SetFloat("_FogStart", Mathf.Lerp(initialFogShaderDistances.x, customFogShaderDistances.x, fogState));
                    customFogShaderMaterial.SetFloat("_FogEnd", Mathf.Lerp(initialFogShaderDistances.y, customFogShaderDistances.y, fogState));
                    customFogShaderMaterial.SetFloat("_FogPreBlend", Mathf.Lerp(initialFogPreBlend, fogPreBlend, fogState));
                }
            }
        }

        /// <summary>
        /// Any collider carrying a Player component in its children starts the blend; other
        /// colliders are ignored. A zone that is not retriggerable starts it on the first entry only.
        /// </summary>
        void OnTriggerEnter(Collider other) {
            Player playerCheck = other.gameObject.GetComponentInChildren<Player>();
            if (playerCheck != null && (retriggerable || !triggeredOnce)) {
                triggered = true;
                triggeredOnce = true;
                // Captures the start values again at each entry, so a new blend starts from
                // whatever fog is active now, including values another zone has left.
                GetInitialValues();
                fogState = 0;
            }
        }

        /// <summary>
        /// Any collider that leaves clears the flag, not only the player's, and this stops a blend
        /// that is still running.
        /// </summary>
        void OnTriggerExit(Collider other) {
            triggered = false;
        }

        /// <summary>
        /// Called at Start and on each accepted entry. The skybox and material values are read only
        /// when their toggle is on and the material is set, which matches the checks in LateUpdate.
        /// </summary>
        void GetInitialValues() {
            initialFogStartEndDistances.x = RenderSettings.fogStartDistance;
            initialFogStartEndDistances.y = RenderSettings.fogEndDistance;
            initialFogColor = RenderSettings.fogColor;

            if (triggerSkyboxFogBlend && RenderSettings.skybox != null) {
                initialFogBlendAmount = RenderSettings.skybox.GetFloat("_fogBlend");
            }
            if (triggerSkyboxFogGradientOffset && RenderSettings.skybox != null) {
                initialFogGradientOffset = RenderSettings.skybox.GetFloat("_fogBlendOffset");
            }

            if (triggerCustomFogShader && customFogShaderMaterial != null) {
                initialFogShaderDistances = new Vector2(customFogShaderMaterial.GetFloat("_FogStart"), customFogShaderMaterial.GetFloat("_FogEnd"));
                initialFogPreBlend = customFogShaderMaterial.GetFloat("_FogPreBlend");
            }
        }

    }
}
