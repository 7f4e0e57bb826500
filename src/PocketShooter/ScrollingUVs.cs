/*
 * Scrolls the main texture offset of one material on this renderer at a constant rate per second.
 * The visibility callbacks switch the component on and off, so it runs only while some camera can
 * see the renderer.
 */
using UnityEngine;

namespace PocketShooter {
    public class ScrollingUVs : MonoBehaviour {

        public int materialIndex;
        public Vector2 uvAnimationRate = Vector2.zero;

        Vector2 _uvOffset = Vector2.zero;

        void OnBecameVisible() {
            enabled = true;
        }

        void OnBecameInvisible() {
            enabled = false;
        }

        void LateUpdate() {
            _uvOffset += (uvAnimationRate * Time.deltaTime);
            if (renderer.enabled) {
                renderer.materials[materialIndex].mainTextureOffset = _uvOffset;
            }
        }
    }
}
