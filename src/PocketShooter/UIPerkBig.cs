/*
 * Fills a large perk detail panel from one SMPerk: name, localized description, install points,
 * gear category, big image, mod displays, rarity frame and level marks. Show needs a non-null perk
 * and reads its definition through perk._perkItem.PerkDefinition. OnValidate only checks that the
 * inspector references are set.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    public class UIPerkBig : MonoBehaviour
    {
        public Text TextName;
        public Text TextDesc;
        public Text TextInstallPoints;
        public Text TextGearCategory;
        public RawImage PerkImage;
        public RawImage Frame;
        public List<GameObject> LevelMarks;

        public UIPerkMods UIPerkMods;
        public UIPerkModLabel UIPerkModLabel;

        public Text TextRarity;

        void OnValidate()
        {
            PSAssert.IsNotNull(TextName);
            PSAssert.IsNotNull(TextDesc);
            PSAssert.IsNotNull(TextInstallPoints);
            PSAssert.IsNotNull(TextGearCategory);
            PSAssert.IsNotNull(PerkImage);
            PSAssert.IsNotNull(UIPerkMods);
            PSAssert.IsNotNull(UIPerkModLabel);

            PSAssert.IsNotNull(TextRarity);
            PSAssert.IsNotNull(Frame);

            PSAssert.Validate(LevelMarks != null && LevelMarks.Count > 0, "invalid level marks");
        }

        public void Show(SMPerk perk)
        {
            PSAssert.IsNotNull(perk, "invalid perk item param");

            // The shown points come from UIPerkUtility.ShownInstallPoints, which adds one for
            // core-category perks; for example, a core perk with 2 install points shows "3".
            TextInstallPoints.text = System.Convert.ToString(UIPerkUtility.ShownInstallPoints(perk._perkItem.PerkDefinition));
            TextName.text = perk.Name;
            TextDesc.text = string.Empty;
            TextDesc.text = LocalizationService.GetPerkDescription(perk);

            UIPerkMods.Init(perk._perkItem.PerkDefinition);
            UIPerkModLabel.Init(perk._perkItem.PerkDefinition, perk.Level);

            TextGearCategory.text = LocalizationService.GetGearCategory(perk._perkItem.PerkDefinition.Category);
            // The texture path is the fixed folder plus the perk ID, so each perk ID needs a
            // matching texture under UINEW/perks_big.
            PerkImage.texture = ResourceLoader.GetResource<Texture2D>("UINEW/perks_big/" + perk.ID);

            UIPerkUtility.SetupBigPerkFrame(perk.Stats, Frame, TextRarity);


            // All level marks are switched off first and then the first Level of them are switched
            // on, as many as there are.
            LevelMarks.ForEach(go => { go.SetActive(false); });
            // The Count bound stops a level above the number of marks from indexing past the list;
            // for example, Level 5 with 3 marks lights all 3, and Level 0 lights none.
            for (int i = 0; i < perk.Level && i < LevelMarks.Count; i++)
            {
                LevelMarks[i].SetActive(true);
            }
        }
    }
}
