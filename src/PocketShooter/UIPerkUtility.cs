using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    public static class UIPerkUtility
    {
        /// <summary>
        /// This table is indexed by the numeric Rarity value, so each position here has to match
        /// the order of that enum.
        /// </summary>
        static string[] _perkRarityStrings = new string[]
        {
            "common",
            "common",
            "uncommon",
            "rare",
            "legendary",
            "common",
        };

        private static void SetupFrame(PerkDefinition perk, RawImage frame, Text rarityText, bool big)
        {
            PSAssert.Validate(perk != null, "invalid perk definition param");
            PSAssert.Validate(frame != null, "invalid image param");

            var rarity = _perkRarityStrings[(int)perk.Rarity];

            string textureName;
            if (big)
            {
                textureName = "UINEW/perks_big/frames/img_perk_bigframe_" + rarity;
                // Only the big frame writes the rarity text; the small frame passes null for it
                // and never reaches this line.
                rarityText.text = rarity;
            }
            else
            {
                textureName = "UINEW/perks_small/frames/img_perk_frame_" + rarity;
            }

            frame.texture = ResourceLoader.GetResource<Texture2D>(textureName);
        }

        public static void SetupBigPerkFrame(PerkDefinition perk, RawImage frame, Text rarityText)
        {
            SetupFrame(perk, frame, rarityText, true);
        }

        public static void SetupSmallPerkFrame(PerkDefinition perk, RawImage frame)
        {
            SetupFrame(perk, frame, null, false);
        }

        /// <summary>
        /// Strictly to be used for labels when showing perks installed into NON-core gear.
        /// Core perks are always worth 1 install point more than they are perk.
        /// </summary>
        /// <returns>The install points, plus one if the perk is a core perk.</returns>
        /// <param name="perk">Perk.</param>
        public static int ShownInstallPoints(PerkDefinition perk)
        {
            // For example, a core perk with 2 install points is shown as 3.
            return perk.Category != GearCategory.core ? perk.InstallPoints : perk.InstallPoints + 1;
        }
    }
}
