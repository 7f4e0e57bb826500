using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// One thumbnail of the fuse collection: a group of the same perk, with its picture, rarity
    /// frame, level and number of copies, marked when it duplicates the fuse target or is a core
    /// perk. A click raises OnClick; while the fuse slots are full it can be blocked.
    /// </summary>
    public class UIPerkFuseThumbnail : MonoBehaviour, IPointerClickHandler
    {
        public RawImage PerkImage;
        public RawImage Frame;
        public Text Level;
        public Text Amount;
        public GameObject DuplicateMark;
        public GameObject CoreMark;
        public GameObject FeedSlotsFullBlocker;

        public event Action<UIPerkFuseThumbnail> OnClick = thumbnail => { };

        public List<SMPerk> Perks { get; private set; }

        public bool IsEmpty
        {
            get { return Perks == null || Perks.Count == 0; }
        }

        void OnValidate()
        {
            PSAssert.IsNotNull(PerkImage);
            PSAssert.IsNotNull(Frame);
            PSAssert.IsNotNull(Level);
            PSAssert.IsNotNull(Amount);
            PSAssert.IsNotNull(DuplicateMark);
            PSAssert.IsNotNull(CoreMark);
            PSAssert.IsNotNull(FeedSlotsFullBlocker);
        }

        public void Initialize(List<SMPerk> perks, bool isDuplicate, bool isCore)
        {
            Perks = perks;

            var perk = perks[0];
            PerkImage.texture = ResourceLoader.GetResource<Texture2D>("UINEW/perks_small/" + perk.ID);
            UIPerkUtility.SetupSmallPerkFrame(perk.Stats, Frame);
            Level.text = perk.Level.ToString();
            Amount.text = perks.Count.ToString();

            DuplicateMark.SetActive(isDuplicate);
            CoreMark.SetActive(isCore);
        }

        public void SetFeedSlotsFullBlockageActive(bool active)
        {
            FeedSlotsFullBlocker.SetActive(active);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClick(this);
        }
    }
}
