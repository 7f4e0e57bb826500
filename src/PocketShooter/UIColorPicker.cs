/*
 * Holds inspector-set colors for the area text states and the cleared-area overlay, with no
 * behavior of its own.
 */
using UnityEngine;

namespace PocketShooter
{
    public class UIColorPicker : MonoBehaviour
    {
        public Color AreaComingSoonTextColor;
        public Color AreaClearedTextColor;
        public Color AreaActiveTextColor;
        public Color AreaLockedTextColor;
        public Color ClearedAreaOverlayColor;
    }
}
