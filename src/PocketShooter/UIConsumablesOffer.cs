using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// The offer's details when it holds no gear: its name and tag line, and a row per item with
    /// its amount; rows left over are hidden.
    /// </summary>
    public class UIConsumablesOffer : MonoBehaviour
    {
        public Text Name;
        public Text TagLine;
        public List<Text> ItemRows;

        void OnValidate()
        {
            PSAssert.IsNotNull(Name);
            PSAssert.IsNotNull(TagLine);
            PSAssert.Validate(ItemRows != null && ItemRows.Count > 0, "invalid item rows");
        }

        public void ShowOfferDetails(SMAppstoreOffer offer)
        {
            Name.text = offer.Name;
            TagLine.text = offer.TagLine;

            for (int i = 0; i < ItemRows.Count; i++)
            {
                ItemRows[i].gameObject.SetActive(i < offer.Items.Count);
                if (i < offer.Items.Count)
                {
                    ItemRows[i].text = string.Format("{0} {1}", offer.Items[i].Amount, offer.Items[i].Definition.ItemName());
                }
            }
        }
    }
}
