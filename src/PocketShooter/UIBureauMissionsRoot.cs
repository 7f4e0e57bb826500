/*
 * Drives the bureau missions panel. On show it maps the service's bureau slots onto the slot views
 * found under SlotsPanel. While the panel is enabled, a scheduler tick refreshes each slot and the
 * shared decryption countdown. Speed-up clicks go through API.Bureau and either refresh at once or
 * open the not-enough-gems popup. The tick and the back button handler are registered in OnEnable
 * and released in OnDisable, so they exist only while the panel is active.
 */
namespace PocketShooter
{
	using System;
	using System.Linq;
	using System.Collections.Generic;

	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// Bureau Missions main UI panel.
	/// </summary>
	public class UIBureauMissionsRoot : MonoBehaviour
	{
		public CanvasRenderer SlotsPanel;
		public Text CountDownText;
		public Text DecryptingText;
		public Text SpeedupText;

		public GameObject BureauPanel;
		public ScrollRect BureauScrollRect;
		public GameObject DecryptionMarkers;

		private List<UIBureauMission> _slots;

		private ICancelable _tick;
		
		private void OnValidate()
		{
		  PSAssert.IsNotNull(SlotsPanel);
			PSAssert.IsNotNull(CountDownText);
			PSAssert.IsNotNull(DecryptingText);
			PSAssert.IsNotNull(SpeedupText);
			PSAssert.IsNotNull(BureauPanel);
			PSAssert.IsNotNull(BureauScrollRect);
			PSAssert.IsNotNull(DecryptionMarkers);
		}
		
    private void Awake() {
      // Slot views are gathered once, in hierarchy order, and that order maps them to service slot
      // indices.
      _slots = SlotsPanel.GetComponentsInChildren<UIBureauMission>().ToList();
      UICanvasController.DeleteEventSystem();
		}

    public void OnShow()
		{
		  UpdateSlots();
		}

    private void UpdateSlots() {
      IBureauMissionsService bureauMissionsService = ServiceLocator.Get<IBureauMissionsService>();
      List<BureauSlot> slots = bureauMissionsService.GetBureauSlots();
      PSAssert.Validate(_slots.Count >= slots.Count, string.Format("bureau slots number mismatch - ui: {0} / state: {1}", _slots.Count, slots.Count));
      // With four views and two service slots, views 0 and 1 get data, view 2 shows the next slot
      // as locked, and view 3 is hidden.
      for (int i = 0; i < _slots.Count; i++) {
        if (i < slots.Count) {
          _slots[i].SetData(slots[i]);
        } else if (i == slots.Count) {
          _slots[i].ShowLocked();
        } else {
          _slots[i].gameObject.SetActive(false);
        }
      }
      ModelsOnTicked();
    }

    private void OnEnable()
		{
			var scheduler = ServiceLocator.Get<IScheduler>();
			_tick = scheduler.ScheduleTick((now, delta) => ModelsOnTicked());

			AndroidBackButton.PushBackButtonHandler(HandleBackButtonPressed);
		}

		private void OnDisable()
		{
			_tick.Dispose();

			AndroidBackButton.PopBackButtonHandler(HandleBackButtonPressed);
		}

		private void HandleBackButtonPressed()
		{
			OnClose();
		}

    public void SwitchPanelToActiveState(bool state) {
      BureauPanel.SetActive(state);
      if (state) {
        UpdateSlots();
      }
    }

    public void OnClose()
		{
			UICanvasController.HideElement(UIElement.Bureau);
      
      Audio.PlaySFX("sfx_ui_button_pos_2");
		}

		private void ModelsOnTicked()
		{
		  IBureauMissionsService bureauMissionsService = ServiceLocator.Get<IBureauMissionsService>();
		  var slots = bureauMissionsService.GetBureauSlots();
			// Only views paired with a service slot tick; locked and hidden views are skipped.
			for (int i = 0; i < Math.Min(_slots.Count, slots.Count); i++)
			{
				_slots[i].Tick();
			}

			// Updates decryption status and remaining decryption time.
      TimeSpan remainingDecryptionTime = bureauMissionsService.GetRemainingDecryptionTime();
			// A positive remaining time shows the markers, the countdown and the speed-up price;
			// zero or negative switches to the decrypted text.
			if (remainingDecryptionTime.Ticks > 0)
			{
				DecryptionMarkers.gameObject.SetActive(true);
				CountDownText.text = StringUtils.GetFormattedTime(remainingDecryptionTime);
		    SpeedupText.text = Convert.ToString(bureauMissionsService.SpeedupCosts().Amount);
			}
			else
			{
				DecryptionMarkers.gameObject.SetActive(false);
				CountDownText.text = Localization.TEXT_CONTRACTS_DECRYPTED;
			}
		}

		public void OnSpeedUpClick()
		{
		  var speedUpCosts = ServiceLocator.Get<IBureauMissionsService>().SpeedupCosts();
      if (API.Bureau.TrySpeedUpDecryption(speedUpCosts))
			{
				// Refreshing here updates the countdown right away instead of waiting for the next
				// tick.
				ModelsOnTicked();
			  Audio.PlaySFX("sfx_ui_button_pos_7");
			}
			else
			{
				UIPopupController.ShowNotEnoughGemsPopup(speedUpCosts.Amount);
        Audio.PlaySFX("sfx_ui_button_pos_2");
			}
		}
	}
}
