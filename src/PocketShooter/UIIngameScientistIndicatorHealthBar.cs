/*
 * Controls a health bar: shows or hides it, flips its panel for top or bottom placement, and sets
 * the bar's right edge from a fraction of the background width.
 */
using UnityEngine;

namespace PocketShooter {
    public class UIIngameScientistIndicatorHealthBar : MonoBehaviour {
        public RectTransform Panel;

        public RectTransform BarBackground;
        public RectTransform Bar;
        
        void OnValidate () {
            PSAssert.IsNotNull(Panel);
            
            PSAssert.IsNotNull(BarBackground);
            PSAssert.IsNotNull(Bar);
        }

        public void Visible (bool isVisible){
            gameObject.SetActive(isVisible);
        }

        public void Top (bool isTop){
            // Rotating 180 about both Y and Z turns the panel upside down while keeping it facing
            // front.
            Panel.rotation = isTop ? Quaternion.Euler(0, 0, 0) : Quaternion.Euler(0, 180, 180);
        }
        
        public void Value (float value){
            Vector2 newVector = Bar.offsetMax;
            // E.g. a value of 0.25 on a background 200 wide sets the bar's right offset to 50.
            newVector.x = BarBackground.rect.width * value;
            Bar.offsetMax = newVector;
        }
    }
}
