using System;

using UnityEngine;
using UnityEngine.EventSystems;

namespace PocketShooter
{
    /// <summary>
    /// An area something can be dropped on. Dropped passes the dragged object itself, the
    /// GameObject that carries the UIDrag.
    /// </summary>
    public class UIDrop : MonoBehaviour, IDropHandler
    {
        public event Action<object> Dropped = data => { };

        public void InitAndDeactivate()
        {
            gameObject.SetActive(false);
        }

        public void OnDrop(PointerEventData eventData)
        {
            Dropped(eventData.pointerDrag);
        }
    }
}
