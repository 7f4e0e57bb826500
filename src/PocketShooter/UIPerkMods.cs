using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// What a perk modifies, as the perks table names it.
    /// </summary>
    public class UIPerkMods : MonoBehaviour
    {
        public Text Label;

        void OnValidate()
        {
            PSAssert.IsNotNull(Label);
        }

        public void Init(PerkDefinition perk)
        {
            Label.text = perk.ItemName();
        }
    }
}
