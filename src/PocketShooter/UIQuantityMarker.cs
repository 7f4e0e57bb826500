using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// A count badge: it shows the quantity, and hides while the quantity is zero.
    /// </summary>
    public class UIQuantityMarker : MonoBehaviour
    {
        public Text Quantity;

        void OnValidate()
        {
            PSAssert.IsNotNull(Quantity);
        }

        public void Setup(int quantity)
        {
            Quantity.text = quantity.ToString();
            gameObject.SetActive(quantity > 0);
        }
    }
}
