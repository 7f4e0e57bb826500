/*
 * Converts between gear categories and inventory tab indices in both directions. Tab 0 is all, tab
 * 1 holds both smg and shot, and tabs 2, 3 and 4 hold rkt, armor and core. A category not listed
 * gives -1, and an index outside 0 to 4 gives an empty list.
 */
using System.Collections.Generic;

namespace PocketShooter
{
public class GearCategoryTabHelper
{
	public static int GetTabIndexFromGearCategory(GearCategory category)
	{
		var tabIndex = -1;
		switch(category)
		{
			case GearCategory.all:  { tabIndex = 0; break; }
			case GearCategory.smg:
			case GearCategory.shot: { tabIndex = 1; break; }
			case GearCategory.rkt:  { tabIndex = 2; break; }
			case GearCategory.armor: { tabIndex = 3; break; }
            case GearCategory.core: { tabIndex = 4; break; }
		}
		return tabIndex;
	}

	public static List<GearCategory> GetCategoriesFromIndex(int tabIndex)
	{
		var categories = new List<GearCategory>();
		switch(tabIndex)
		{
		    case 0: { categories.Add(GearCategory.all); break; }
		    case 1: { categories.Add(GearCategory.smg); categories.Add(GearCategory.shot); break; }
		    case 2: { categories.Add(GearCategory.rkt); break; }
		    case 3: { categories.Add(GearCategory.armor); break; }
		    case 4: { categories.Add(GearCategory.core); break; }
		}
		return categories;
	}
}
}
