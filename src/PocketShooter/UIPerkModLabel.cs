using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// The level the perk's modification is shown at: the definition's own level raised by the
    /// levels given, so a shared row at level 0 with the perk's level and a clone already at a
    /// level with 0 read the same.
    /// </summary>
    public class UIPerkModLabel : MonoBehaviour
    {
        public Text Value;

        void OnValidate()
        {
            PSAssert.IsNotNull(Value);
        }

        public void Init(PerkDefinition perk, int level)
        {
            Value.text = (perk.Level + level).ToString();
        }
    }
}
