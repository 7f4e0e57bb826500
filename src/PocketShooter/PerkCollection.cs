/*
 * Builds sorted thumbnail groups from inventory perks, keyed by a composed name. The string order
 * of that name puts perks sharing the fuse target's ID first, cores next, then the rest by rarity,
 * category and stack size. LoadPerks gathers inventory perks of the all category, drops installed
 * perks and the fuse's material perks, and groups the rest. Add and Remove then change groups one
 * perk at a time, keeping _perkLookup and the per-category group counts in step. Init must run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace PocketShooter
{
/// <summary>
/// Hash holds the group name a perk hash was filed under; the flags mark duplicate and core groups.
/// </summary>
public class PerkInfo
{
    public readonly string Hash;
    public readonly bool IsDuplicate;
    public readonly bool IsCore;

    public PerkInfo(string hash, bool isDuplicate, bool isCore)
    {
        PSAssert.ValidString(hash);
        Hash = hash;
        IsDuplicate = isDuplicate;
        IsCore = isCore;
    }
}

public class PerkCollection
{
    public static int CATEGORY_ALL = 0;

    SortedDictionary<string, List<SMPerk>> _groupedPerks;
    /// <summary>
    /// Maps a perk hash to its PerkInfo; an entry is added when a group is created and removed when
    /// that group empties.
    /// </summary>
    Dictionary<string, PerkInfo> _perkLookup;

    Dictionary<GearCategory, int> _thumbnailCount;

    SMGear _selectedGear;

    public SortedDictionary<string, List<SMPerk>> GroupedPerks
    {
        get { return _groupedPerks; }
    }

    /// <summary>
    /// Raised for each added item sharing the fuse target's ID, and lowered when a duplicate group
    /// empties.
    /// </summary>
    public int ShownDuplicates { get; private set; }

    /// <summary>
    /// Both prefixes sort before the zzzz base name, so duplicate groups come first and core groups
    /// next.
    /// </summary>
    public static string PREFIX_FOR_DUPLICATE_PERKS = "aaaa";
    public static string PREFIX_FOR_CORES = "aaab";

    public void LoadPerks(List<SMPerk> perksInFuse)
    {
        ShownDuplicates = 0;
        Init();
        var categories = GearCategoryTabHelper.GetCategoriesFromIndex(CATEGORY_ALL);
        var allPerks = FindPerksInCategories(categories);
        FilterPerks(allPerks, perksInFuse);
        CountThumbnailsInAllCategories();
    }

    /// <summary>
    /// Replaces all three maps, dropping any earlier groups, and reads the currently selected gear
    /// used for sorting.
    /// </summary>
    public void Init()
    {
        _groupedPerks = new SortedDictionary<string, List<SMPerk>>();
        _perkLookup = new Dictionary<string, PerkInfo>();
        _thumbnailCount = new Dictionary<GearCategory, int>();

        var gearService = ServiceLocator.Get<IGearService>();
        _selectedGear = gearService.SelectionContext.Gear;
    }

    /// <summary>
    /// A new hash starts a group with an amount of 1, plus the perks already in groups whose name
    /// contains its ID, plus the fuse perks with that ID. For example, 2 grouped and 1 in the fuse
    /// give 4, written as 96 in the name. A known hash joins its registered group.
    /// </summary>
    public void Add(SMPerk perk, List<SMPerk> perksInFuse)
    {
        PSAssert.IsNotNull(_groupedPerks, "Trying to call 'add' without setting _groupedPerks up first.");
        List<SMPerk> group = new List<SMPerk>();

        var groupId = perk.Hash;
        if (!_perkLookup.ContainsKey(groupId))
        {
            int amount = 1 +
                         _groupedPerks.Where(groupPair => groupPair.Key.Contains(perk.ID)).Sum(pair => pair.Value.Count());

            if (perksInFuse != null)
            {
                amount += perksInFuse.Where(perkInFuse => perkInFuse.ID == perk.ID).ToList().Count();
            }


            AddPerkItemToGroup(perk, perksInFuse, amount, groupId);

            int count = 0;
            _thumbnailCount.TryGetValue(perk.Category, out count);
            _thumbnailCount[perk.Category] = count + 1;
        }
        else
        {
            var registeredGroupId = _perkLookup[perk.Hash].Hash;
            if (!_groupedPerks.TryGetValue(registeredGroupId, out group))
            {
                _groupedPerks.Add(registeredGroupId, new List<SMPerk>(new[] {perk}));
            }
            else
            {
                group.Add(perk);
            }
        }
    }

    /// <summary>
    /// Takes the first perk off the group, not necessarily this instance. An emptied group loses
    /// its entry, its lookup and its category count, and ShownDuplicates drops if it was a
    /// duplicate group. An unknown hash throws.
    /// </summary>
    public void Remove(SMPerk perk)
    {
        var groupId = _perkLookup[perk.Hash].Hash;
        PSAssert.IsNotNull(_groupedPerks, "Trying to call 'remove' without setting _groupedPerks up first.");
        PSAssert.IsNotNull(_groupedPerks[groupId], "Trying to remove perk which is not part of the collection.");
        _groupedPerks[groupId].RemoveAt(0);

        if (_groupedPerks[groupId].Count == 0)
        {
            if (_perkLookup[perk.Hash].IsDuplicate)
            {
                ShownDuplicates--;
            }

            _groupedPerks.Remove(groupId);
            _perkLookup.Remove(perk.Hash);

            int count = 0;
            _thumbnailCount.TryGetValue(perk.Category, out count);
            _thumbnailCount[perk.Category] = count - 1;
        }
    }

    public int ThumbnailCountInCategories(List<GearCategory> categories)
    {
        // With "all" every group counts once; otherwise the duplicates shown outside these
        // categories are added to the per-category counts.
        if (categories.Contains(GearCategory.all)) return _groupedPerks.Count;

        int counter = 0;
        foreach (var category in categories)
        {
            int categoryCount = 0;
            _thumbnailCount.TryGetValue(category, out categoryCount);
            counter += categoryCount;
        }
        counter += _groupedPerks.Keys.Count(key => IsDuplicate(key) && !categories.Contains(_groupedPerks[key][0].Category));
        return counter;
    }

    /// <summary>
    /// The group must exist and be non-empty, since its first perk's hash is what finds the info.
    /// </summary>
    public bool IsDuplicate(string groupID)
    {
        var info = _perkLookup[_groupedPerks[groupID][0].Hash];
        PSAssert.IsNotNull(info, "Unknown perk group referenced: " + groupID);
        return info != null && info.IsDuplicate;
    }

    public bool IsCore(string groupID)
    {
        var info = _perkLookup[_groupedPerks[groupID][0].Hash];
        PSAssert.IsNotNull(info, "Unknown perk group referenced: " + groupID);
        return info != null && info.IsCore;
    }

    IEnumerable<SMPerk> FindPerksInCategories(IEnumerable<GearCategory> categories)
    {
        var gearService = ServiceLocator.Get<IGearService>();

        var allPerks =
            categories.ToArray()
                .Select(category => gearService.FindPerksInInventory(category, true))
                .SelectMany(perk => perk);

        return allPerks;
    }

    /// <summary>
    /// List.Remove drops only the first equal element, so each installed perk hides one copy.
    /// </summary>
    List<SMPerk> RemoveInstalledPerksFrom(IEnumerable<SMPerk> allPerks)
    {
        var perksToMaybeShow = allPerks.ToList();

        var installedPerks = ServiceLocator.Get<IGearService>().FindAllInstalledPerks();
        foreach (var perk in installedPerks.ToList())
        {
            perksToMaybeShow.Remove(perk);
        }

        return perksToMaybeShow;
    }

    /// <summary>
    /// perksInFuse[0] is the target and stays listed; each later fuse perk hides one item with its
    /// hash. The amount counts shown items per ID before that hiding, so three copies with one in
    /// the fuse still give 3.
    /// </summary>
    void FilterPerks(IEnumerable<SMPerk> allPerks, List<SMPerk> perksInFuse)
    {
        PSAssert.Validate(perksInFuse != null, "call Init before");

        var perksToMaybeShow = RemoveInstalledPerksFrom(allPerks);

        var countByGroupID =
            perksInFuse.Skip(1)
                .GroupBy(perk => perk.Hash)
                .ToDictionary(g => g.Key, g => g.Count());


        var howManyShownByID =
            perksToMaybeShow.GroupBy(perkItem => perkItem.ID).ToDictionary(d => d.Key, d => d.Count());

        foreach (var perkItem in perksToMaybeShow)
        {
            string groupID = perkItem.Hash;
            var countInFuse = countByGroupID.Get<string, int>(groupID);
            if (countInFuse > 0)
            {
                countByGroupID[groupID] = countInFuse - 1;
            }
            else
            {
                AddPerkItemToGroup(perkItem, perksInFuse, howManyShownByID[perkItem.ID], groupID);
            }
        }
    }

    void AddPerkItemToGroup(SMPerk perkItem, List<SMPerk> perksInFuse, int amount, string hash)
    {
        var sb = new StringBuilder();

        var isDuplicate = false;
        var isCore = false;

        // An item sharing the fuse target's ID is a duplicate. ShownDuplicates rises for each such
        // item, even when its group already exists.
        if (perksInFuse != null && perksInFuse.Count > 0 && perkItem.ID == perksInFuse[0].ID)
        {
            sb.Append(PREFIX_FOR_DUPLICATE_PERKS);
            isDuplicate = true;
            ShownDuplicates++;
        }

        if (perkItem.Category == GearCategory.core)
        {
            sb.Append(PREFIX_FOR_CORES);
            isCore = true;
        }

        // This uses the definition's category, unlike the core check above. The selected gear's
        // category gets 0 and sorts ahead; any other gets its enum value plus 1.
        GearCategory category = perkItem._perkItem.PerkDefinition.Category;
        var categoryCode = ((int) category) + 1;

        if (_selectedGear.Category == category)
        {
            categoryCode = 0;
        }

        var rarityCode = (int) (perkItem._perkItem.PerkDefinition.Rarity);

        // Rarity 2, category value 3 (not the selected one), amount 3 and hash H give
        // zzzz_2_4_97_H. Larger amounts sort earlier, as long as 100 minus the amount stays two
        // digits.
        sb.Append("zzzz_" + rarityCode + "_" + categoryCode + "_" + Convert.ToString(100 - amount) + "_" + hash);
        var groupName = sb.ToString();

		if(!_groupedPerks.ContainsKey(groupName))
		{
			_groupedPerks.Add(groupName, new List<SMPerk>());
			_perkLookup.Add(hash, new PerkInfo(groupName, isDuplicate, isCore));
		}

        var group = _groupedPerks[groupName];
        group.Add(perkItem);
    }

    /// <summary>
    /// Every enum value starts at 0, then each group counts once for the category of its first
    /// perk.
    /// </summary>
    void CountThumbnailsInAllCategories()
    {
        if (_thumbnailCount == null)
        {
            _thumbnailCount = new Dictionary<GearCategory, int>();
        }
        else
        {
            _thumbnailCount.Clear();
        }

        foreach (var category in Enum.GetValues(typeof (GearCategory)).Cast<GearCategory>())
        {
            _thumbnailCount.Add(category, 0);
        }

        foreach (var groupPair in _groupedPerks)
        {
            var key = groupPair.Value[0].Category;
            int count = 0;
            _thumbnailCount.TryGetValue(key, out count);
            _thumbnailCount[key] = count + 1;
        }
    }
}
}
