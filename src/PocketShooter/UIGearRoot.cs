using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The gear screen's root. The screen opens on the equipment type selected last; the main
    /// menu's other tabs set it back to Primary.
    /// </summary>
    public class UIGearRoot : MonoBehaviour
    {
        public static EquipmentType SelectedType { get; private set; }

        public static void SelectedEquipmentType(EquipmentType type)
        {
            SelectedType = type;
        }
    }
}
