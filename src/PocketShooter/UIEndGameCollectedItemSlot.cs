using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// One collected item on the end game screen: its name, its amount in the colour given, its
    /// label, and a background when asked for.
    /// </summary>
    public class UIEndGameCollectedItemSlot : MonoBehaviour
    {
        public Text Name;
        public Text Amount;
        public Text Label;
        public GameObject Background;

        void OnValidate()
        {
            PSAssert.IsNotNull(Name);
            PSAssert.IsNotNull(Amount);
            PSAssert.IsNotNull(Label);
            PSAssert.IsNotNull(Background);
        }

        public void ShowItem(UIEndGameCollectedItem collectedItem, Color amountLabelColor, bool showBackground)
        {
            Name.text = collectedItem.Item.Definition.ItemName();
            Amount.text = collectedItem.Amount.ToString();
            Amount.color = amountLabelColor;
            Label.text = collectedItem.LabelText;
            Background.SetActive(showBackground);
        }
    }
}
