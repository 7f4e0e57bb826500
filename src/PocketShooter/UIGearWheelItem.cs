/*
 * Shows one gear. Assigning Gear loads a preview texture from the gear resource folder by the
 * gear's ID, writes its level and passes it to the level indicator. If a gear was assigned,
 * OnEnable sends it to the indicator again whenever the object becomes active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PocketShooter
{
    public class UIGearWheelItem : MonoBehaviour
    {
        public RawImage GearPreview;
        public Text LevelText;
        public UIGearLevelIndicator LevelIndicator;

        private SMGear _gear;

        public SMGear Gear
        {
            get { return _gear; }
            set
            {
                _gear = value;
                Refresh();
            }
        }

        private void OnValidate()
        {
            // OnValidate runs in the editor when inspector values change, so missing references
            // are reported while editing.
            PSAssert.IsNotNull(GearPreview, "gear preview not set");
            PSAssert.IsNotNull(LevelText, "level text not set");
            PSAssert.IsNotNull(LevelIndicator, "level indicator not set");
        }

        private void OnEnable()
        {
            if (_gear != null)
            {
                LevelIndicator.SetData(Gear, 0f);
            }
        }

        private void Refresh()
        {
            if (GearPreview != null)
            {
                GearPreview.texture = ResourceLoader.GetResource<Texture>("UINEW/gear/" + _gear.ID);
            }

            LevelText.text = _gear.Level.ToString();
            LevelIndicator.SetData(_gear, 0f);
        }
    }
}
