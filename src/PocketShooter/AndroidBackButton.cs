using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The back key (Android's back button, Escape elsewhere): a screen pushes its handler when it
    /// opens and pops it when it closes, and the key runs only the handler on top.
    /// </summary>
    public class AndroidBackButton : MonoBehaviour
    {
        private static readonly List<Action> _handlers = new List<Action>();

        public static void PushBackButtonHandler(Action handler)
        {
            _handlers.Add(handler);
        }

        public static void PopBackButtonHandler(Action handler)
        {
            int index = _handlers.LastIndexOf(handler);
            if (index >= 0)
                _handlers.RemoveAt(index);
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && _handlers.Count > 0)
                _handlers[_handlers.Count - 1]();
        }
    }
}
