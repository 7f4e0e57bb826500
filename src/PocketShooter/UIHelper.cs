/*
 * Static UI utilities. One is a coroutine that, after gear stats change, gives each info element
 * the old and the updated gear definitions and then clears the stored old definition. The other
 * builds a mission debug string from the FPS counters and the mission's setup fields.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

namespace PocketShooter
{
    public static class UIHelper
    {


        //wait for the gear stat update, then compare new stats with old
        public static IEnumerator CompareGearStatsAndCleanup(IGearDefinition oldGearDefinition, UIInfoElementBase[] elementBases)
        {
            IGearService gearService = ServiceLocator.Get<IGearService>();

            if(oldGearDefinition != null)
            {
                //wait a tick to allow the GearScreenAny instances to update
                yield return new WaitForSeconds(0.5f);

                //get updated gear definition
                IGearDefinition updatedGearDefinition = gearService.SelectionContext.Gear.Stats;

                //update LevelOne, LevelPermanent and LevelPreview text
                foreach (UIInfoElementBase uiGearInfoElementBase in elementBases)
                {
                    // The old definition is cached before Init, so each element already holds it
                    // when Init runs with the updated definition passed as both arguments.
                    uiGearInfoElementBase.SetCachedValue(oldGearDefinition);
                    uiGearInfoElementBase.Init(updatedGearDefinition, updatedGearDefinition);
                }
            }
            else
            {
                yield return null;
            }

            // Runs on both paths, so the stored "old" entry is cleared even when no old definition
            // was passed in.
            gearService.ClearStoredGearDefinition("old");
        }

        public static string GetMissionDebugInfo(MissionDefinitionBase missionDefinition, string additionalText)
        {
            // Strips only a leading production_ prefix: "production_city" becomes "city", and
            // other names pass through unchanged.
            string lvl = Regex.Replace(missionDefinition.level, "^production\\_", string.Empty);
            string missionSetup = string.Format("{0}-{1}-{2}-{3}", lvl, missionDefinition.Atlas, missionDefinition.Lightmap, missionDefinition.Mood);
            // The {2:0.##} format prints the average with at most two decimals, so 59.456 appears
            // as 59.46.
            return string.Format("FPS max: {0}, min: {1}, avg: {2:0.##}\nmission: {3}\n{4}\n{5}", FPSCounter.MaxFPS, FPSCounter.MinFPS, FPSCounter.AvgFPS, missionDefinition.ID(), missionSetup, additionalText);
        }
    }
}
