using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The perk pack opening screen's root. Each show opens one pack and puts each perk it gives
    /// under one of the screen's veiled perks.
    /// </summary>
    public class UIPerkPackOpenRoot : MonoBehaviour
    {
        public void OnShow()
        {
            List<PerkItem> perks = API.Shop.OpenPerkPack();
            UIVeiledPerk[] veiledPerks = GetComponentsInChildren<UIVeiledPerk>(true);
            for (int i = 0; i < perks.Count; i++)
            {
                veiledPerks[i].Setup(perks[i]);
            }
        }
    }
}
