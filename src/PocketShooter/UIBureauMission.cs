using System;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// One slot of the bureau screen. A slot not unlocked yet shows locked; an unlocked one counts
    /// down while its contract is encrypted, and once decrypted shows its mission and reward.
    /// </summary>
    public class UIBureauMission : MonoBehaviour
    {
        public Text MissionName;
        public Text Reward;
        public Text TimeLeft;
        public GameObject Locked;
        public GameObject Encrypted;
        public GameObject Decrypted;

        private BureauSlot _slot;

        void OnValidate()
        {
            PSAssert.IsNotNull(MissionName);
            PSAssert.IsNotNull(Reward);
            PSAssert.IsNotNull(TimeLeft);
            PSAssert.IsNotNull(Locked);
            PSAssert.IsNotNull(Encrypted);
            PSAssert.IsNotNull(Decrypted);
        }

        public void SetData(BureauSlot slot)
        {
            _slot = slot;

            var mission = ServiceLocator.Get<IBureauMissionsService>().GetBureauMissionDefinition(slot, DifficultyModifier.normal);
            MissionName.text = mission.ItemName();
            Reward.text = string.Format("{0} {1}", slot.RewardAmount, Definitions.Items.GetItemDefinition(slot.RewardID).ItemName());

            gameObject.SetActive(true);
            Locked.SetActive(false);
            Tick();
        }

        public void ShowLocked()
        {
            _slot = null;

            gameObject.SetActive(true);
            Locked.SetActive(true);
            Encrypted.SetActive(false);
            Decrypted.SetActive(false);
        }

        /// <summary>
        /// Switches to decrypted once the slot's time is up; until then the time left counts down.
        /// </summary>
        public void Tick()
        {
            Encrypted.SetActive(!_slot.IsDecrypted);
            Decrypted.SetActive(_slot.IsDecrypted);
            TimeLeft.text = StringUtils.GetFormattedTime(TimeSpan.FromSeconds(_slot.RemainingSeconds));
        }
    }
}
