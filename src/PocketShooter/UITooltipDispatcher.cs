/*
 * Keeps a single tooltip object, made from the prefab on first use and reused afterwards; each
 * ShowTooltip call rewrites its text, width and position and then activates it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// Shows the one tooltip: its text, in a box of the given size, placed the given distance to
    /// one side of the element it explains.
    /// </summary>
    public static class UITooltipDispatcher
    {
        /// <summary>
        /// A destroyed Unity object compares equal to null, so the tooltip is made again if it is
        /// destroyed, for example by a scene change.
        /// </summary>
        private static GameObject _tooltip;

        public static void ShowTooltip(string text, RectTransform anchor, UITooltipSize size, UITooltipOffset offset, int distance)
        {
            if (_tooltip == null)
                _tooltip = GameObjectHelper.InstantiateResource(ResourcesFiles.PREFABS_UI_PREFAB_UI_TOOLTIP);
            Text label = _tooltip.GetComponentInChildren<Text>();
            if (label == null)
                label = _tooltip.AddComponent<Text>();
            label.text = text;

            RectTransform rect = _tooltip.transform as RectTransform;
            // The width is 200 times the size's underlying value plus one (value 0 gives 200,
            // value 1 gives 400); the height is kept.
            if (rect != null)
                rect.sizeDelta = new Vector2(200f * ((int)size + 1), rect.sizeDelta.y);
            // The distance is in world units along Direction; Up with 30 places it 30 units above
            // the anchor.
            _tooltip.transform.position = anchor.position + Direction(offset) * distance;
            _tooltip.SetActive(true);
        }

        private static Vector3 Direction(UITooltipOffset offset)
        {
            switch (offset)
            {
                case UITooltipOffset.Up: return Vector3.up;
                case UITooltipOffset.Down: return Vector3.down;
                case UITooltipOffset.Left: return Vector3.left;
                // Right, and any other value, falls back to the right.
                default: return Vector3.right;
            }
        }
    }
}
