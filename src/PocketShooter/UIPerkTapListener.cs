using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Opens the big perk popup for a perk thumbnail tapped on the screen it sits on (the tap
    /// gesture's OnTap message).
    /// </summary>
    public class UIPerkTapListener : MonoBehaviour
    {
        private void OnTap(Gesture gesture)
        {
            if (gesture.Selection == null)
            {
                return;
            }

            var thumb = gesture.Selection.GetComponent<UIPerkThumb>();
            if (thumb != null && thumb.PerksBeingDragged.Count > 0)
            {
                var perk = thumb.PerksBeingDragged[0];
                UICanvasController.ShowElement(UIElement.PopupBigPerk, true, () => FindObjectOfType<UIPerkBig>().Show(perk));
            }
        }
    }
}
