/*
 * Switches one button between opening and buying perk packs. OnEnable reads whether any packs are
 * owned and sets the label to match. HandleClick uses that cached flag, so a change while the
 * button stays enabled is not seen until it is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
	public class UIBuyMorePerkPacksButton : MonoBehaviour
	{
		Text _label;

		bool _hasUnopenedPerkPacks;

		Button _button;

		public Text Label
		{
			// Takes the first Text among the children, inactive ones included.
			get { return _label ?? (_label = GetComponentsInChildren<Text>(true)[0]); }
		}

		public Button MyButton
		{
			get { return _button ?? (_button = GetComponent<Button>()); }
		}

		void Awake()
		{
		    MyButton.onClick.AddListener(HandleClick);
		}

	    void OnDestroy()
	    {
	        MyButton.onClick.RemoveListener(HandleClick);
	    }

		void OnEnable()
		{
			_hasUnopenedPerkPacks = ServiceLocator.Get<IPerkPackService>().PerkPacksOwned > 0;

			Label.text = !_hasUnopenedPerkPacks
				? Localization.TEXT_BUY_MORE_PACKS
				: Localization.TEXT_OPEN_PACKS;
		}

		void HandleClick()
		{
			if (_hasUnopenedPerkPacks)
			{
				UICanvasController.ShowElement(UIElement.ShopPerkPackOpen);
			}
			else
			{
				UICanvasController.ShowElement(UIElement.ShopPerkPackBuy);
			}

			Audio.PlaySFX("sfx_ui_button_pos_7");
		}
	}
}
