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
            ShowItemRows(ItemRows, offer.Items);
        }

        /// <summary>
        /// A row per item with its amount; rows left over are hidden.
        /// </summary>
        public static void ShowItemRows(List<Text> rows, List<Item> items)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                rows[i].gameObject.SetActive(i < items.Count);
                if (i < items.Count)
                {
                    rows[i].text = string.Format("{0} {1}", items[i].Amount, items[i].Definition.ItemName());
                }
            }
        }
    }
}
