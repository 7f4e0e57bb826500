using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// The offer's details when it holds gear: its name and tag line, the first gear item large
    /// with its picture and name, and a row per other item with its amount; rows left over are
    /// hidden.
    /// </summary>
    public class UINonconsumablesOffer : MonoBehaviour
    {
        public Text Name;
        public Text TagLine;
        public RawImage GearImage;
        public Text GearName;
        public List<Text> ItemRows;

        void OnValidate()
        {
            PSAssert.IsNotNull(Name);
            PSAssert.IsNotNull(TagLine);
            PSAssert.IsNotNull(GearImage);
            PSAssert.IsNotNull(GearName);
            PSAssert.Validate(ItemRows != null && ItemRows.Count > 0, "invalid item rows");
        }

        public void ShowOfferDetails(SMAppstoreOffer offer)
        {
            Name.text = offer.Name;
            TagLine.text = offer.TagLine;

            var gear = offer.Items.First(item => item is GearItem);
            GearImage.texture = ResourceLoader.GetResource<Texture>("UINEW/gear/" + gear.Id);
            GearName.text = gear.Definition.ItemName();

            UIConsumablesOffer.ShowItemRows(ItemRows, offer.Items.Where(item => item != gear).ToList());
        }
    }
}
