using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// Sub-component of the UIPerkFuseRoot.
    /// Is responsible for showing the correct grid of UIPerkThumb, given the gear categories
    /// and navigation buttons selection.
    /// Is interfaced to by the UIPerkFuseMenu. Is responsible for filtering and sorting the
    /// available perks.
    /// </summary>
    public class UIPerkFuseThumbnailCollection : MonoBehaviour
    {
        public List<Toggle> TabButtons;
        public UIPerkFuseThumbnail[] Thumbnails;
        public UIPerkFuseThumbnail DraggableThumbnail;

        public UIPerkFusePageNavigator Navigator;

        public GameObject NoPerksAvailableNotice;

        public static int THUMBNAILS_PER_PAGE = 9;

        private PerkCollection _collection = new PerkCollection();
        private int _openTabIndex = 0;
        private List<SMPerk> _perksInFuse;

        // access after load perks called
        public bool HasFusablePerks { get; private set; }
        public UIPerkFuseThumbnail LargestFusablePerkOnScreen { get; private set; }

        private bool _isAllSlotsOccupiedBlockageEnabled = false;
        private string[] _perkIdsInFeed;

        void OnValidate()
        {
            PSAssert.Validate(TabButtons != null && TabButtons.Count > 0, "invalid tab buttons");
            PSAssert.Validate(Thumbnails != null && Thumbnails.Length > 0, "invalid thumbnails");
            PSAssert.IsNotNull(DraggableThumbnail);
            PSAssert.IsNotNull(Navigator);
            PSAssert.IsNotNull(NoPerksAvailableNotice);
        }

        void OnEnable()
        {
            // Each enable starts on the first tab with the all-slots-occupied blocking switched
            // off, so state from an earlier opening of the menu never carries over.
            _openTabIndex = 0;
            _isAllSlotsOccupiedBlockageEnabled = false;

            // Thumbnails are only hidden here and not refilled, because the perks in the fuse are
            // not known until Init has been called.
            HideAllThumbnails();
            AddListeners();
            // do not Refresh at Enable!
        }

        void OnDisable()
        {
            RemoveListeners();
        }

        /// <summary>
        /// Must run before any tab is clicked: HandleTabClicked ignores input while the fuse list
        /// is null, and the display step reads its first element.
        /// </summary>
        public void Init(List<SMPerk> perksInFuse)
        {
            _perksInFuse = perksInFuse;
            _collection.Init();
        }

        public void RemoveFromCollection(SMPerk perk)
        {
            _collection.Remove(perk);
        }

        public void AddToCollection(SMPerk perk)
        {
            _collection.Add(perk, _perksInFuse);
        }

        /// <summary>
        /// Reloads the collection from the current fuse list and lifts the blocking, but does not
        /// redraw; call Refresh afterwards for the change to show.
        /// </summary>
        public void Reset()
        {
            _collection.LoadPerks(_perksInFuse);
            _isAllSlotsOccupiedBlockageEnabled = false;
        }

        public void ImitateButtonClickOnTabButton(int index)
        {
            TabButtons[index].isOn = true;
        }

        /// <summary>
        /// The perk ids are compared as "ID_Level" strings against the shown thumbnails, so the
        /// caller must build them in that form.
        /// </summary>
        public void HandleAllSlotsAreOccupiedUpdate(bool areSlotsFullyOccupied, string[] perkIds)
        {
            _isAllSlotsOccupiedBlockageEnabled = areSlotsFullyOccupied;
            _perkIdsInFeed = perkIds;
            UpdateThumbnailBlockage();
        }

        private void HandleNavigationButtonPressed()
        {
            ShowTab(_openTabIndex, false);
        }

        public void HandleTabClicked(int tabIndex)
        {
            // A null fuse list means Init has not run yet, so a click on a tab does nothing.
            if (_perksInFuse == null) { return; } // no input possible as fuse menu disabled

            // Clicking the tab that is already open does not reset the page or play the sound
            // again.
            if (tabIndex == _openTabIndex) { return; } // tab already open

            _openTabIndex = tabIndex;
            Refresh(true);

            Audio.PlaySFX("sfx_ui_button_pos_7");
        }

        public void Refresh(bool forceNavigatorReset = false)
        {
            ShowTab(_openTabIndex, forceNavigatorReset);
        }

        public void PreselectAllTab()
        {
            IGearService gearService = ServiceLocator.Get<IGearService>();

            var selectionContext = gearService.SelectionContext;
            var perkToFuse = selectionContext.Perk;
            var perkOwner = selectionContext.Gear;

            PSAssert.IsNotNull(perkToFuse, "No perk selected for fusion.");
            PSAssert.IsNotNull(perkOwner, "No gear selected for perk fusion.");

            int allTabIndex = GearCategoryTabHelper.GetTabIndexFromGearCategory(GearCategory.all);
            if (allTabIndex != -1)
            {
                _collection.LoadPerks(_perksInFuse);
                ImitateButtonClickOnTabButton(allTabIndex);
                // Setting the toggle does not by itself change the open tab, so the click handler
                // is also called here; it returns early if the "all" tab is already open.
                HandleTabClicked(allTabIndex);
            }
        }

        private void AddListeners()
        {
            // Removing the handler before adding it keeps it from being registered twice, whatever
            // order enable and disable run in.
            Navigator.OnNavigationButtonPressed -= HandleNavigationButtonPressed; // avoid double registering
            Navigator.OnNavigationButtonPressed += HandleNavigationButtonPressed;

            foreach (var thumbnail in Thumbnails)
            {
                // Thumbnail handlers are added without a prior removal, so adding them relies on
                // OnDisable always running between two OnEnable calls.
                thumbnail.OnClick += HandleThumbnailClicked;
            }
        }

        private void RemoveListeners()
        {
            Navigator.OnNavigationButtonPressed -= HandleNavigationButtonPressed;

            foreach (var thumbnail in Thumbnails)
            {
                thumbnail.OnClick -= HandleThumbnailClicked;
            }
        }

        /// <summary>
        /// Has to run after the current page has been filled, because it reads only the thumbnails
        /// on screen and skips the empty ones.
        /// </summary>
        private void UpdateThumbnailBlockage()
        {
            HasFusablePerks = false;
            LargestFusablePerkOnScreen = null;

            foreach (var thumbnail in Thumbnails)
            {
                if (thumbnail.IsEmpty) { continue; }
                // if all core slots are occupied, block all non core perks that are not identical to the ones in the slots
                bool isIdenticalPerk = _perkIdsInFeed != null && _perkIdsInFeed.Contains(thumbnail.Perks[0].ID + "_" + thumbnail.Perks[0].Level);
                bool shouldBlockPerk = _isAllSlotsOccupiedBlockageEnabled && !isIdenticalPerk;
                thumbnail.SetFeedSlotsFullBlockageActive(shouldBlockPerk);

                if (!shouldBlockPerk) // perk can be fused
                {
                    HasFusablePerks = true;
                    // get greatest xp perk on screen as 'all fuse slots occupied' is checked with it
                    if (LargestFusablePerkOnScreen == null || LargestFusablePerkOnScreen.Perks[0].XP < thumbnail.Perks[0].XP)
                    {
                        LargestFusablePerkOnScreen = thumbnail;
                    }
                }
            }
        }

        private void ShowTab(int tabIndex, bool resetNavigator)
        {
            HideAllThumbnails();

            var categories = GearCategoryTabHelper.GetCategoriesFromIndex(tabIndex);
            ShowThumbnailsForCategories(categories, resetNavigator);
        }

        private static void HandleThumbnailClicked(UIPerkFuseThumbnail thumbnail)
        {
            EventMessenger.Dispatch(new UIPerkFuseCollectionThumbnailClickedEvent(thumbnail));
        }

        private void HideAllThumbnails()
        {
            foreach (var thumbnail in Thumbnails)
            {
                thumbnail.gameObject.SetActive(false);
            }
        }

        private void SetupNavigator(int thumbnailsAmount, bool resetNavigator)
        {
            // For example, 10 perks at 9 per page need ceil(10/9) = 2 pages, and 0 perks need 0
            // pages.
            var pagesNeeded = (int)System.Math.Ceiling(thumbnailsAmount / (float)THUMBNAILS_PER_PAGE);
            Navigator.Initialize(pagesNeeded, resetNavigator);
        }

        private void ShowThumbnailsForCategories(List<GearCategory> categories, bool resetNavigator = false)
        {
            var thumbnailCount = _collection.ThumbnailCountInCategories(categories);
            // The notice is shown when the count for the chosen categories is zero, and the
            // navigator is still set up with zero pages.
            NoPerksAvailableNotice.SetActive(thumbnailCount == 0);

            SetupNavigator(thumbnailCount, resetNavigator);

            DisplayPerkThumbnailsAtCurrentPage(categories);
            UpdateThumbnailBlockage();
        }

        private void DisplayPerkThumbnailsAtCurrentPage(List<GearCategory> categories)
        {
            int index = -1; // start at -1 to include 0 to the next index
            int minPage = Navigator.CurrentPage * THUMBNAILS_PER_PAGE;
            int maxPage = (Navigator.CurrentPage + 1) * THUMBNAILS_PER_PAGE;

            bool displayAll = categories.Contains(GearCategory.all);

            foreach (var kvp in _collection.GroupedPerks)
            {
                // predict if the thumbnail is in the view as we don't get information what category currently equipped perk has in some circumstances...
                bool inView = false;
                // The perk whose ID matches the first fuse perk is always counted, whatever the
                // tab; this reads _perksInFuse[0], so the fuse list must have at least one
                // element.
                if (displayAll || categories.Contains(kvp.Value[0].Category) || kvp.Value[0].ID == _perksInFuse[0].ID)
                {
                    // The index only goes up for groups that match the filter, so paging counts
                    // visible groups only. For example, page 1 shows the matching groups numbered
                    // 9 to 17.
                    index++;
                    inView = true;
                }

                // fill thumbnails list up to THUMBNAILS_PER_PAGE instances on current page
                if (inView && index >= minPage && index < maxPage)
                {
                    var perks = kvp.Value;
                    // since the perks are grouped, kvp.Key is always the duplicatekey of one element, as well as if a perk is a core perk or not can be determined in the same way.
                    var isDuplicate = _collection.IsDuplicate(kvp.Key);
                    var isCore = _collection.IsCore(kvp.Key);
                    // index - minPage is always between 0 and THUMBNAILS_PER_PAGE - 1, so at least
                    // that many Thumbnails must be assigned.
                    Thumbnails[index - minPage].Initialize(perks, isDuplicate, isCore);
                    Thumbnails[index - minPage].gameObject.SetActive(true);
                }
            }
        }
    }
}
