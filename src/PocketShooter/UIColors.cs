/*
 * Converts 0–255 channel values into Unity's 0–1 Color range and maps game enums (defined UI
 * colors, raid mission types) to fixed colors, with white for any unmapped value. It also holds
 * rich-text color strings, and SetPerkDescriptionColorTags rewrites a description by swapping the
 * neutral color string for a highlight color name. All members are static and hold no state.
 */
using UnityEngine;

namespace PocketShooter
{
	public static class UIColors
	{
        /// <summary>
        /// Channels are multiplied by this reciprocal rather than divided by 255, so 255 maps to
        /// 1.0 and 0 to 0.0.
        /// </summary>
        private const float _oneDiv255 = 1.0f / 255.0f;

        public static readonly string COLOR_DOWN   = "#bb473b";
        public static readonly string COLOR_UP     = "#7ec6d4";
        /// <summary>
        /// SetPerkDescriptionColorTags searches descriptions for this exact lowercase string, so
        /// text must embed it verbatim for highlighting to take effect.
        /// </summary>
        public static readonly string COLOR_NEUTRAL = "#ffeac9";
        public static readonly string COLOR_LEVELED_UP_PERK = "cyan";
        public static readonly string COLOR_CHANGE_PREVIEW = "lime";
        public static readonly string COLOR_SUFFICIENT_MATERIALS = "green";
        public static readonly string COLOR_INSUFFICIENT_MATERIALS = "red";

        /// <summary>
        /// Alpha defaults to 255, which is opaque. Example: (255, 234, 199) gives about (1.0,
        /// 0.918, 0.780, 1.0).
        /// </summary>
        public static Color FromInt(int r, int g, int b, int a = 255)
        {
            return new Color(
                (float)(r) * _oneDiv255,
                (float)(g) * _oneDiv255,
                (float)(b) * _oneDiv255,
                (float)(a) * _oneDiv255);
        }

        /// <summary>
        /// Same scaling as FromInt but accepts fractional channel values; the 255f alpha default
        /// also becomes 1.0.
        /// </summary>
        public static Color FromFloat(float r, float g, float b, float a = 255f)
        {
            return new Color(
                r * _oneDiv255,
                g * _oneDiv255,
                b * _oneDiv255,
                a * _oneDiv255);
        }


        
        /// <summary>
        /// Returns the color as defined in DefinedColors
        /// </summary>
        /// <param name="col">Color as defined by DefinedColors</param>
        /// <returns>Color value as specified for enumueration</returns>
        public static Color GetColor(DefinedColors col)
        {
            switch (col)
            {
                case DefinedColors.tournamentWin:
                    return FromInt(121, 216, 127,255);
                case DefinedColors.tournamentLose:
                    return FromInt(204, 71, 54,255);
                case DefinedColors.tournamentNeutral:
                    return FromInt(35, 35, 35,255);

                case DefinedColors.red:  
                    return FromInt(195,69,69,255);
                case DefinedColors.cream: 
                    return FromInt(255, 234, 199, 255);
                default:
                    return Color.white;
            }
        }

        

        public static void SetPerkDescriptionColorTags(ref string description, bool leveledUp = false, bool preview = false)
        {

            // With neither flag set the description is returned untouched; otherwise it must be
            // non-null, because Replace is called on it.
            if (leveledUp == false && preview == false)
            {
                return;
            }

            // Preview takes precedence, so with both flags true the preview color is used.
            string newColor = ((preview == false) ? COLOR_LEVELED_UP_PERK : COLOR_CHANGE_PREVIEW);
            
            // Replace swaps every occurrence, so all neutral-colored spans in the text take the
            // new color.
            description = description.Replace(COLOR_NEUTRAL, newColor);
        }

        public static Color GetRaidTypeColor(MissionDefinitionBase.MissionType missionType)
        {
            switch (missionType)
            {
                case MissionDefinitionBase.MissionType.raid_droid:
                    return FromFloat(146, 234, 254);
                case MissionDefinitionBase.MissionType.raid_bionic:
                    return FromFloat(207, 111, 255);
                case MissionDefinitionBase.MissionType.raid_reptile:
                    return FromFloat(254, 193, 1);
                default:
                    return Color.white;
            }
        }

    }

	
}
