/*
 * A blocker that the dock receiver turns on when its panel opens and off when it docks; any press
 * on it docks the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PocketShooter
{
    public class UIDockHider : MonoBehaviour, IPointerDownHandler
    {
        public UIDockReceiver DockReceiver;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            DockReceiver.Dock();
        }
    }
}
