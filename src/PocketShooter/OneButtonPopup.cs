/*
 * Awake wires the buttons once, and each click calls whatever handler is set at that moment.
 * Handlers can therefore be swapped between uses of the pooled popup without adding more
 * listeners. Setup fills the texts and shows the close button again, and Activate and Hide switch
 * the whole object on and off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// The generic popup: a title, a text, its buttons and a close button. UIPopupController sets
    /// it up from a pool; each button runs the handler assigned to it.
    /// </summary>
    public class OneButtonPopup : MonoBehaviour, IPopup
    {
        public Text Title;
        public Text Message;
        public Button FirstButton;
        public Button CloseButton;

        public Action OnFirstButtonClick { get; set; }

        public Action OnSecondButtonClick { get; set; }

        public Action OnMiddleButtonClick { get; set; }

        public Action OnCloseButtonClick { get; set; }

        public PopupDefinition Definition { get; private set; }

        public bool IsActive
        {
            get { return gameObject.activeSelf; }
        }

        private void Awake()
        {
            // A button left unassigned is skipped. The lambda reads OnFirstButtonClick when
            // clicked, not when Awake runs.
            if (FirstButton != null)
                FirstButton.onClick.AddListener(() => Run(OnFirstButtonClick));
            if (CloseButton != null)
                CloseButton.onClick.AddListener(CallOnCloseClick);
        }

        public void Setup(PopupDefinition def)
        {
            Definition = def;
            if (Title != null)
                Title.text = def.Title;
            if (Message != null)
                Message.text = def.Text;
            // Turns the close button back on, since CannotBeDismissed may have hidden it during an
            // earlier use of the pooled popup.
            ShowCloseButton(true);
        }

        public void ShowCloseButton(bool state)
        {
            if (CloseButton != null)
                CloseButton.gameObject.SetActive(state);
        }

        public void Activate()
        {
            gameObject.SetActive(true);
        }

        public void CallOnCloseClick()
        {
            Run(OnCloseButtonClick);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void CannotBeDismissed()
        {
            ShowCloseButton(false);
        }

        private static void Run(Action handler)
        {
            // A click with no handler set does nothing.
            if (handler != null)
                handler();
        }
    }
}
