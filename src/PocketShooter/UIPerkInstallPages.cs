/*
 * Builds the paged grid of perks that can go into the gear selected in IGearService. Inventory
 * perks of the gear's category are grouped under a sortable key, and groups whose single perk is
 * already installed are dropped. The current page of nine groups is then written into existing
 * UIPerkThumb children. OnShow collects those thumbs, and UpdatePagination relies on them, so
 * OnShow must run before a gear or perk change event arrives. A gear change returns to the first
 * page, while a perk change keeps the page if it still exists. The arrow buttons step one page at
 * a time.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    // Display logic for available perks.
    // Automatically group perks by name and order by level to display perks more compact.
    public class UIPerkInstallPages : MonoBehaviour
    {
        /// <summary>
        /// OnShow asserts that the grid has at least this many thumbs, because UpdatePagination
        /// writes to thumbs 0 to 8 by position.
        /// </summary>
        const int ITEMS_PER_PAGE = 9;

        public GridLayoutGroup GridAvailablePerks = null;
        public GameObject NoPerksAvailableNotice;

        public Button PrevArrow = null;
        public Button NextArrow = null;
        public Text PagesText = null;
        public Image TextBackground = null;

        public UITutorialArrowOnSlots Arrows = null;

        /// <summary>
        /// This stays null until OnShow runs, and FindPerk returns null in that state.
        /// </summary>
        private List<UIPerkThumb> _thumbsAvailable;

        private int _currentPage = 0;

        /// <summary>
        /// The keys are compared as strings, so the zero-padded numbers in each key make string
        /// order match numeric order.
        /// </summary>
        private SortedDictionary<string, List<SMPerk>> _grouped;

        private int _numberOfPages;

        void OnValidate()
        {
            PSAssert.IsNotNull(GridAvailablePerks);
            PSAssert.IsNotNull(NoPerksAvailableNotice);

            PSAssert.IsNotNull(PrevArrow);
            PSAssert.IsNotNull(NextArrow);
            PSAssert.IsNotNull(PagesText);
            PSAssert.IsNotNull(TextBackground);

            PSAssert.IsNotNull(Arrows, "UIPerkInstallPAges -> Arrows unassigned");
        }

        void OnShow()
        {
            // Passing true includes inactive children, so thumbs that are currently hidden are
            // found too.
            _thumbsAvailable = GridAvailablePerks.GetComponentsInChildren<UIPerkThumb>(true).ToList();
            PSAssert.Validate(_thumbsAvailable.Count >= ITEMS_PER_PAGE, "there must be at least " + ITEMS_PER_PAGE + " thumbs");

            UpdateGroupedPerks(ServiceLocator.Get<IGearService>().SelectionContext.Gear);
            Arrows.Refresh();
        }

        void OnEnable()
        {
            PrevArrow.onClick.AddListener(PrevPageClicked);
            NextArrow.onClick.AddListener(NextPageClicked);

            var gearService = ServiceLocator.Get<IGearService>();
            gearService.PerksChanged += OnPerksChanged;
            gearService.SelectionContext.GearChanged += OnGearChanged;
        }

        void OnDisable()
        {
            PrevArrow.onClick.RemoveListener(PrevPageClicked);
            NextArrow.onClick.RemoveListener(NextPageClicked);

            var gearService = ServiceLocator.Get<IGearService>();
            gearService.PerksChanged -= OnPerksChanged;
            gearService.SelectionContext.GearChanged -= OnGearChanged;
        }

        private void OnGearChanged(SMGear smGear)
        {
            // A new gear starts at page 0, while OnPerksChanged keeps the current page unless
            // UpdatePagination finds that it no longer exists.
            _currentPage = 0;
            UpdateGroupedPerks(smGear);
            Arrows.Refresh();
        }

        private void OnPerksChanged(SMGear smGear)
        {
            UpdateGroupedPerks(smGear);
            Arrows.Refresh();
        }

        /// <summary>
        /// Finds all available perks that can be equipped into gear of this category,
        /// then removes those that are already equipped in the relevant gear.
        /// </summary>
        /// <param name="smGear">target gear to check installable perks against</param>
        private void UpdateGroupedPerks(SMGear smGear)
        {
            GroupAllPerksByCategory(smGear.Category);
            // Grouping must come first, filtering second and pagination last, because each step
            // reads the _grouped built by the step before it.
            RemovePerkGroupsWithOneInstalledPerk(smGear.InstalledPerks);
            UpdatePagination();
        }

        private void GroupAllPerksByCategory(GearCategory category)
        {
            // The dictionary is replaced on every call, so no group from a previously selected
            // gear remains.
            _grouped = new SortedDictionary<string, List<SMPerk>>(); // group by name + order by level asc

            var found = ServiceLocator.Get<IGearService>().FindPerksInInventory(category);
            foreach (var perkItem in found)
            {
                // As an example, Rarity 3, Level 2 and ID "x" give "097_098_x". Higher rarity and
                // higher level give smaller numbers, so they sort first. Copies with the same
                // rarity, level and ID share one group. The padded order holds only while rarity
                // and level stay between 0 and 100.
                int rarityOrder = 100 - (int)perkItem._perkItem.PerkDefinition.Rarity; // invert order (from big to low)
                int levelOrder = 100 - perkItem.Level; // invert order (from big to low)

                var key = String.Format("{0}_{1}_{2}", rarityOrder.ToString("000"), levelOrder.ToString("000"), perkItem.ID);

                List<SMPerk> group;
                if (!_grouped.TryGetValue(key, out group))
                {
                    _grouped.Add(key, group = new List<SMPerk>());
                }

                group.Add(perkItem);
            }
        }

        private void RemovePerkGroupsWithOneInstalledPerk(IEnumerable<SMPerk> installedPerks)
        {
            var keysToRemove = new List<string>();
            foreach (var kvPair in _grouped)
            {
                // Only single-perk groups are checked. A group with two or more copies stays even
                // if a copy with that ID and level is installed.
                if (kvPair.Value.Count == 1)
                {
                    var singlePerkInGroup = kvPair.Value[0];
                    var perkIsAlreadyInstalled = IsPerkWithThatLevelInstalledAlready(singlePerkInGroup, installedPerks);
                    if (perkIsAlreadyInstalled)
                    {
                        // Clean up the packs with only one perk in it that is already installed
                        keysToRemove.Add(kvPair.Key);
                    }
                }
            }

            // Keys are removed after the loop, because a SortedDictionary cannot be changed while
            // it is being enumerated.
            foreach (var keyToRemove in keysToRemove)
            {
                _grouped.Remove(keyToRemove);
            }
        }

        private bool IsPerkWithThatLevelInstalledAlready(SMPerk smPerk, IEnumerable<SMPerk> installedPerks)
        {
            var foundInstalledPerk = false;
            foreach (var hit in installedPerks)
            {
                // A match needs both the ID and the level, so the same perk at another level does
                // not count as installed.
                if (hit.ID == smPerk.ID && hit.Level == smPerk.Level)
                {
                    foundInstalledPerk = true;
                    break;
                }
            }
            return foundInstalledPerk;
        }

        public GameObject FindPerk(string perkID)
        {
            if (_thumbsAvailable == null)
            {
                return null;
            }

            for (int i = 0; i < _thumbsAvailable.Count; i++)
            {
                // The first thumb in child order that is active, has this BasePerkId and can be
                // installed is returned.
                if (_thumbsAvailable[i].gameObject.activeInHierarchy &&
                    _thumbsAvailable[i].BasePerkId == perkID &&
                    _thumbsAvailable[i].CanBeInstalled)
                {
                    return _thumbsAvailable[i].gameObject;
                }
            }
            return null;
        }

        private void UpdatePagination()
        {
            // Setup pagination
            _numberOfPages = (_grouped.Count / ITEMS_PER_PAGE) + (_grouped.Count % ITEMS_PER_PAGE == 0 ? 0 : 1);
            // For example, 10 groups make 2 pages. If the player was on page index 1 and the
            // groups shrink to 9, there is only 1 page, so the page resets to 0. With no groups,
            // the page count is 0 and the page is set to 0.
            if (_numberOfPages < _currentPage + 1)
            {
                _currentPage = 0;
            }

            // Every thumb is cleared first, so thumbs past the last group on this page do not keep
            // perks from a previous page.
            _thumbsAvailable.ForEach(thumb => { thumb.Hide(); });

            var gear = ServiceLocator.Get<IGearService>().SelectionContext.Gear;
            // Values enumerate in key order, so pages list groups by descending rarity, then by
            // descending level.
            var perkItemsToDisplay =
                _grouped
                    .Values
                    .Skip(_currentPage * ITEMS_PER_PAGE)
                    .Take(ITEMS_PER_PAGE)
                        .ToList();
            for (int i = 0; i < perkItemsToDisplay.Count; i++)
            {
                var perkBaseGroup = perkItemsToDisplay[i];
                foreach (var perkItem in perkBaseGroup)
                {
                    // Every copy in a group goes into the same thumb, and the thumb's index
                    // matches the group's position on the page.
                    _thumbsAvailable[i].Add(perkItem, true);
                }
                _thumbsAvailable[i].UpdateView(gear);
            }

            // Setup pagination text
            if (_numberOfPages < 2)
            {
                PrevArrow.gameObject.SetActive(false);
                NextArrow.gameObject.SetActive(false);
                TextBackground.gameObject.SetActive(false);
                PagesText.text = string.Empty;
            }
            else
            {
                TextBackground.gameObject.SetActive(true);
                PagesText.text = string.Format("{0} of {1}", _currentPage + 1, _numberOfPages);
                // The arrows are hidden on the first and last page, which keeps clicks from moving
                // _currentPage outside 0 to the page count minus 1.
                PrevArrow.gameObject.SetActive(_currentPage > 0);
                NextArrow.gameObject.SetActive(_currentPage < _numberOfPages - 1);
            }

            // Because of the page reset above, the current page is empty only when there are no
            // groups at all.
            NoPerksAvailableNotice.SetActive(perkItemsToDisplay.Count == 0);
        }

        private void PrevPageClicked()
        {
            _currentPage--;
            UpdatePagination();

            Audio.PlaySFX("sfx_ui_button_pos_7");
        }

        private void NextPageClicked()
        {
            _currentPage++;
            UpdatePagination();

            Audio.PlaySFX("sfx_ui_button_pos_7");
        }
    }
}
