/*
 * Popup contract: button callbacks are settable Action properties, Setup takes a PopupDefinition,
 * and Activate, Hide and CannotBeDismissed control display.
 */
using System;

namespace PocketShooter
{
	public interface IPopup
	{
		Action OnFirstButtonClick { get; set; }

		Action OnSecondButtonClick { get; set; }

		Action OnMiddleButtonClick { get; set; }

		Action OnCloseButtonClick { get; set; }

		bool IsActive { get; }

		void Setup(PopupDefinition def);

		void ShowCloseButton(bool state);

		void Activate();

		void CallOnCloseClick();

		void Hide();

		void CannotBeDismissed();
	}
}
