using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// A gear's level as marks, one per level up to the gear's level cap: the marks of the levels
    /// reached are full, the next one is filled by the progress given (0 to 1), the rest are empty.
    /// </summary>
    public class UIGearLevelIndicator : MonoBehaviour
    {
        public List<Image> LevelMarks;

        void OnValidate()
        {
            PSAssert.Validate(LevelMarks != null && LevelMarks.Count > 0, "invalid level marks");
        }

        public void SetData(SMGear gear, float nextLevelProgress)
        {
            for (int i = 0; i < LevelMarks.Count; i++)
            {
                LevelMarks[i].gameObject.SetActive(i < gear.Stats.LevelCap);
                LevelMarks[i].fillAmount = i < gear.Level ? 1f : (i == gear.Level ? nextLevelProgress : 0f);
            }
        }
    }
}
