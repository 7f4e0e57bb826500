using UnityEngine;

namespace PocketShooter {
    /// <summary>
    /// Purpose:	Handle rotation, mainly used on the MeshRenderers that handle the Fan prefab via a lot of Rectangle MeshRenderers.
    /// Instructions:	ObjectRotator must be attached to some game object to operate, its purpose to rotate itself and its children.
    /// Usage:	Object's purpose is to rotate itself by the specified degrees in seconds attribute set on the editor.
    /// Output:	Indeterminately spinning MeshRenderers attached to this script.
    /// </summary>
    public class ObjectRotator : MonoBehaviour {

        public float degreeInSec;
        public Vector3 axis;
        public Space space = Space.Self;

        /// <summary>
        /// MonoBehaviour Lifecycle, constantly being called during the lifetime of the attached object.
        /// Rotates the attached object around the axis that was set in the Editor.
        /// </summary>
        private void Update() {
            // The axis is not normalised, so its length scales the spin rate: axis (0, 2, 0) at 90
            // doubles to 180 degrees per second.
            Vector3 rotation = this.axis * this.degreeInSec;

            // Time.deltaTime keeps the rate frame-independent; Space.Self spins about the object's
            // own axes, Space.World about the scene axes.
            this.transform.Rotate(rotation * Time.deltaTime, this.space);
        }
    }
}
