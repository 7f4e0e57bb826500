/*
 * Turns pointer input on a dock handle into UIDockReceiver calls. Each drag event forwards its
 * horizontal delta, and a release after a drag lets the receiver show or dock the panel by how far
 * it moved. A release with no drag between press and release toggles the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PocketShooter
{
    public class UIDockDispatcher : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public UIDockReceiver UIDockReceiver;

        private bool _dragging;

        private void Awake()
        {
            PSAssert.IsNotNull(UIDockReceiver);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (_dragging)
            {
                UIDockReceiver.OnUp();
            }
            else
            {
                UIDockReceiver.OnToggle();
            }

            _dragging = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _dragging = false;
        }

        public void OnDrag(PointerEventData eventData)
        {
            _dragging = true;
            UIDockReceiver.OnDrag(eventData.delta.x);
        }
    }
}
