/*
 * Holds one timed decryption slot: a mission id, a reward and the moment decryption finishes. The
 * remaining time is computed against the scheduler's current UTC time, so IsDecrypted changes on
 * its own as time passes. The slot round-trips through a dictionary that stores the finish time as
 * an epoch value.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
	public class BureauSlot : IComparable<BureauSlot>
	{
		public DateTime DateDecryptionWillFinish;
		public string BureauMissionDefinitionID;
		public string RewardID;
		public int RewardAmount;

		public bool IsDecrypted
		{
			get => RemainingSeconds <= 0;
		}

		public int RemainingSeconds
		{
			get
			{
				var now = ServiceLocator.Get<IScheduler>().UtcNow;
				// The value is truncated toward zero and becomes negative once the finish time has
				// passed.
				return (int)DateDecryptionWillFinish.Subtract(now).TotalSeconds;
			}
		}

		/// <summary>
		/// Sorting slots puts the one that finishes earliest first.
		/// </summary>
		public int CompareTo(BureauSlot other)
		{
			return DateDecryptionWillFinish.CompareTo(other.DateDecryptionWillFinish);
		}

		public void SpeedupDecryption(TimeSpan timeSpan)
		{
			// Moves the finish time earlier, so RemainingSeconds drops by the span and can go
			// below zero.
			DateDecryptionWillFinish = DateDecryptionWillFinish.Subtract(timeSpan);
		}

		public Dictionary<string, object> AsJson()
		{
			var json = new Dictionary<string, object>();
			json.Add("id", BureauMissionDefinitionID);
			json.Add("unlock_at", DateDecryptionWillFinish.ToEpoch());
			json.Add("reward_id", RewardID);
			json.Add("reward_amount", RewardAmount);

			return json;
		}

		public void FromJson(Dictionary<string, object> raw)
		{
			BureauMissionDefinitionID = (string)raw.Get("id");
			RewardID = (string)raw.Get("reward_id");
			// Numbers are expected boxed as long, and a missing key reads as 0. Convert.ToInt32
			// throws OverflowException outside the int range.
			RewardAmount = Convert.ToInt32((long)raw.Get("reward_amount", 0L));
			DateDecryptionWillFinish = DateTimeExtension.FromEpoch(Convert.ToInt32((long)raw.Get("unlock_at", 0L)));
		}

		public override string ToString()
		{
			return string.Format(
				"DateDecryptionWillFinish: {0} BureauMissionDefinitionID: {1}",
				DateDecryptionWillFinish, BureauMissionDefinitionID
				);
		}
	}
}
