/*
 * Hides a perk behind a blocker until its button is tapped. Setup fills the child thumbnail with
 * dragging off, turns the blocker on and clears the category label. The tap then hides the
 * blocker, shows the perk's localized category and raises OnUnveil. Setup relies on the children
 * that Awake caches, so it must run after Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    public class UIVeiledPerk : MonoBehaviour
    {
        /// <summary>
        /// Starts as an empty delegate so UnveilPerk can invoke it when nothing has subscribed.
        /// </summary>
        public Action OnUnveil = delegate() { };
        public Button UnveilButton;
        public Text CategoryLabel;

        UIPerkThumb _thumbnail;
        UIPerkFuseThumbnailBlocker _blocker;
        PerkItem _perkItem;

        void OnValidate()
        {
            PSAssert.IsNotNull(UnveilButton);
            PSAssert.IsNotNull(CategoryLabel);
        }

        void Awake()
        {
            // Takes the first UIPerkThumb in this object or its children, and indexing throws if
            // there is none.
            _thumbnail = GetComponentsInChildren<UIPerkThumb>()[0];
            _blocker = GetComponentsInChildren<UIPerkFuseThumbnailBlocker>()[0];
        }

        void OnDisable()
        {
            UnveilButton.onClick.RemoveListener(UnveilPerk);
        }

        public void Setup(PerkItem perk)
        {
            _perkItem = perk;

            _thumbnail.Clear();
            _thumbnail.Add(new SMPerk(perk), false);
            _thumbnail.SetDraggingEnabled(false);

            _blocker.gameObject.SetActive(true);
            _blocker.ActivateOpenPacks();

            CategoryLabel.text = string.Empty;

            // The listener of an earlier Setup is taken off first, so a tap unveils once.
            UnveilButton.onClick.RemoveListener(UnveilPerk);
            UnveilButton.onClick.AddListener(UnveilPerk);
        }

        public void UnveilPerk()
        {
            _blocker.gameObject.SetActive(false);
            CategoryLabel.text = LocalizationService.GetGearCategory(_perkItem.PerkDefinition.Category);
            OnUnveil();
        }
    }
}
