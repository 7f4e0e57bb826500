using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// One perk thumbnail: a stack of copies of the same perk, shown with its picture, rarity frame,
    /// install points and level, and the number of copies. It is dragged through the UIDrag on the
    /// same object: the floating copy takes its picture and points back at it, and the start and
    /// end of the drag are dispatched as UIPerkDragStartEvent and UIPerkDragEndEvent.
    /// </summary>
    [RequireComponent(typeof(UIDrag))]
    public class UIPerkThumb : MonoBehaviour
    {
        public RawImage PerkImage;
        public RawImage Frame;
        public Text InstallPoints;
        public Text Level;
        public Text Amount;
        public GameObject NotInstallable;

        private readonly List<SMPerk> _perks = new List<SMPerk>();
        private UIDrag _drag;

        /// <summary>
        /// The ID of the stacked perk; null while the thumbnail holds none.
        /// </summary>
        public string BasePerkId
        {
            get { return _perks.Count > 0 ? _perks[0].ID : null; }
        }

        public bool CanBeInstalled { get; private set; }

        /// <summary>
        /// The stacked copies; a drop uses the first one.
        /// </summary>
        public List<SMPerk> PerksBeingDragged
        {
            get { return _perks; }
        }

        void OnValidate()
        {
            PSAssert.IsNotNull(PerkImage);
            PSAssert.IsNotNull(Frame);
            PSAssert.IsNotNull(InstallPoints);
            PSAssert.IsNotNull(Level);
            PSAssert.IsNotNull(Amount);
            PSAssert.IsNotNull(NotInstallable);
        }

        void Awake()
        {
            _drag = GetComponent<UIDrag>();
            _drag.DragStart += HandleDragStart;
            _drag.DragEnd += HandleDragEnd;
        }

        public void Hide()
        {
            Clear();
            gameObject.SetActive(false);
        }

        public void Clear()
        {
            _perks.Clear();
            CanBeInstalled = false;
        }

        /// <summary>
        /// Adds one copy to the stack; the number of copies shows only when showAmount is set.
        /// </summary>
        public void Add(SMPerk perk, bool showAmount)
        {
            _perks.Add(perk);

            PerkImage.texture = ResourceLoader.GetResource<Texture2D>("UINEW/perks_small/" + perk.ID);
            UIPerkUtility.SetupSmallPerkFrame(perk.Stats, Frame);
            InstallPoints.text = perk.InstallPoints.ToString();
            Level.text = perk.Level.ToString();
            Amount.text = _perks.Count.ToString();
            Amount.gameObject.SetActive(showAmount);

            gameObject.SetActive(true);
        }

        /// <summary>
        /// Puts a copy not yet installed in the gear first, so that a drop installs a spare copy,
        /// and marks the stack as installable while the gear has a free slot and enough free
        /// install points for it.
        /// </summary>
        public void UpdateView(SMGear gear)
        {
            var spare = _perks.FindIndex(perk => !gear.IsAlreadyAdded(perk));
            if (spare > 0)
            {
                var perk = _perks[spare];
                _perks.RemoveAt(spare);
                _perks.Insert(0, perk);
            }

            CanBeInstalled = spare >= 0 && gear.AvailableSlots > 0 && _perks[0].InstallPoints <= gear.AvailableInstallPoints;
            NotInstallable.SetActive(!CanBeInstalled);
        }

        public void SetDraggingEnabled(bool enabled)
        {
            _drag.enabled = enabled;
        }

        private void HandleDragStart()
        {
            _drag.DraggingCopy.DragReference = gameObject;
            _drag.DraggingCopy.GetComponentInChildren<RawImage>().texture = PerkImage.texture;

            EventMessenger.Dispatch(new UIPerkDragStartEvent());
        }

        private void HandleDragEnd(Vector2 position)
        {
            EventMessenger.Dispatch(new UIPerkDragEndEvent());
        }
    }
}
