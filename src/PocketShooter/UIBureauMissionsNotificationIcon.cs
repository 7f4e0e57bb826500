/*
 * Shows the count of decrypted bureau slots and refreshes it on every scheduler tick, hiding
 * itself when the count is zero.
 */
namespace PocketShooter
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// Displays number of decrypted (but unclaimed) contracts.
	/// </summary>
	public class UIBureauMissionsNotificationIcon : MonoBehaviour
	{
		public Text NotificationText;

		private ICancelable _tick;

		private void OnValidate()
		{
			PSAssert.IsNotNull(NotificationText);
		}

		private void Awake()
		{
			IScheduler scheduler = ServiceLocator.Get<IScheduler>();
			_tick = scheduler.ScheduleTick(OnTicked);

			API.Bureau.InitializeSlots();

			OnTicked(scheduler.UtcNow, 0);
		}

		private void OnDestroy()
		{
			_tick.Dispose();
		}

		/// <summary>
		/// The tick is created in Awake and disposed only in OnDestroy, so it keeps firing while
		/// this object is hidden and can show it again once the count rises.
		/// </summary>
		private void OnTicked(DateTime now, float delta)
		{
			int unclaimedSlotsCount = ServiceLocator.Get<IBureauMissionsService>().DecryptedSlotsCount;
			NotificationText.text = unclaimedSlotsCount.ToString();

			gameObject.SetActive(true);
			gameObject.SetActive(unclaimedSlotsCount > 0);
		}
	}
}
