/*
 * Each frame sets a global shader vector to windDirection, scaled by windStrength and by a value
 * that eases toward a new random number in -1..1, so the vegetation sways both ways.
 */
using UnityEngine;

namespace PocketShooter {
    public class VegetationWind : MonoBehaviour {
        const string WIND_FX_PROP_NAME = "_Winddirection";
        int _windDirectionNameId;

        public float windStrength;
        public Vector4 windDirection;
        public float windRoughness;
        public float randomTurbulance;
        public float randomlerp;

        void  Awake() {
            _windDirectionNameId = Shader.PropertyToID(WIND_FX_PROP_NAME);
        }

        void LateUpdate() {
            randomTurbulance = Random.Range(-1f, 1f);
            // When frame time times windRoughness reaches 1, Lerp clamps and jumps straight to the
            // new random value.
            randomlerp = Mathf.Lerp(randomlerp, randomTurbulance, Time.deltaTime * windRoughness);
            Vector4 direction = windDirection * randomlerp;
            direction *= windStrength;

            Shader.SetGlobalVector(_windDirectionNameId, direction);
        }
    }
}
