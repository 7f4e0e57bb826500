/*
 * Sets the arrow's world rotation to the given angle about Z in degrees, replacing any earlier
 * rotation; positive angles turn it counter-clockwise.
 */
using UnityEngine;

namespace PocketShooter {
    public class UIIngameScientistIndicatorArrowRotate : MonoBehaviour {
        public RectTransform ArrowTransform;
        
        void OnValidate () {
            PSAssert.IsNotNull(ArrowTransform);
        }

        public void RotateTo (float angle)
        {
            ArrowTransform.rotation = Quaternion.Euler(0f, 0f, angle);
        }
    }
}
