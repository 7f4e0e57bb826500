/*
 * Shows the coin cost of fusing the shared fuse list, where index 0 is the target and the rest are
 * fed into it. With one perk or fewer it shows 0 without asking the gear service.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
public class UIPerkFuseCost : MonoBehaviour
{
    public Text Coins;
    List<SMPerk> _perksInFuse;

    void OnValidate()
    {
        PSAssert.IsNotNull(Coins);
    }

    public void Init(List<SMPerk> perksInFuse)
    {
        PSAssert.Validate(perksInFuse != null, "invalid perk item list param");
        _perksInFuse = perksInFuse;

        Refresh();
    }

    public void Refresh()
    {
        if (_perksInFuse.Count <= 1)
        {
            Coins.text = "0";
        }
        else
        {
            SMPerk tartgetPerk = _perksInFuse[0];
            // For three perks, this takes indices 1 and 2.
            var perksToFuse = _perksInFuse.GetRange(1, _perksInFuse.Count - 1);
            IGearService service = ServiceLocator.Get<IGearService>();
            Currency currency = service.GetFusionCost(tartgetPerk, perksToFuse);
            Coins.text = string.Format("{0}", currency.Amount);
        }
    }
}
}
