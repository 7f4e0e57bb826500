/*
 * When shown, turns on the tab that matches the equipment type of the selected gear. Setting IsOn
 * on a tab does not change the selected gear, so showing the tabs does not select gear again.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
    public class UIPerkInstallTabs : MonoBehaviour
    {
        public UIPerkInstallTab Primary;
        public UIPerkInstallTab Secondary;
        public UIPerkInstallTab Armor;

        void OnValidate()
        {
            PSAssert.IsNotNull(Primary);
            PSAssert.IsNotNull(Secondary);
            PSAssert.IsNotNull(Armor);
        }

        private void OnShow()
        {
            var gearService = ServiceLocator.Get<IGearService>();
            var gear = gearService.SelectionContext.Gear;
            // Boost gear turns on no tab, and any equipment type not listed here throws.
            switch (gear._gearItem.GearDefinition.EquipmentType)
            {
                case EquipmentType.Primary:
                    Primary.IsOn = true;
                    break;
                case EquipmentType.Secondary:
                    Secondary.IsOn = true;
                    break;
                case EquipmentType.Armor:
                    Armor.IsOn = true;
                    break;
                case EquipmentType.Boost:
                    break; // Not implemented
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
