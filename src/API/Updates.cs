/*
 * Decides which popups follow a launch by comparing values saved on the device with the running
 * config version and the newest available area, then saves the new values so each popup appears
 * only once. The celebration checks queue feature-unlock, gear-unlock and tournament-report popups
 * in the popup priority queue and record each as seen, so repeated calls add nothing new.
 * GatherUncollectedLoot settles tournament loot that was left pending, either by collecting it or
 * by clearing the tournament state.
 */
using System.Collections.Generic;
using System.Linq;
using PocketShooter;

namespace API
{
    public static class Updates
    {
        public static void ShowTeaserForArea(AreaDefinition definition)
        {
            UIPopupController.ShowTeaserForArea(definition);

            // The area id is recorded and saved right away, so the record survives even if the app
            // closes straight after the teaser.
            DevicePersistency.Updates.SeenAreaTeaser = definition.id;
            DevicePersistency.Save();
        }

        public static bool ShowUpdatedPopupIfNeeded()
        {
            bool popupWasShown = false;

            // An update takes precedence. When the stored version is lower than the config
            // version, a popup is always shown, and the stored version is raised so the next call
            // returns false.
            if (GameWasUpdated())
            {
                if (NewAreaWasUnlocked())
                {
                    AreaDefinition definition = Definitions.Areas.LastAvailable();
                    UIPopupController.ShowUpdatesForArea(definition);
                    // Storing the newest area means a later update that adds no area compares
                    // equal and falls through to the plain success popup.
                    DevicePersistency.Updates.LastAvailableArea = definition.id;
                }
                else
                {
                    UIPopupController.ShowSuccessfulUpdateWithoutNewArea();
                }

                DevicePersistency.Updates.LastKnownVersion = Config.Version;
                DevicePersistency.Save();
                popupWasShown = true;
            }
            else if (NotSavedAreaYet())
            {
                // On a launch with no update and only the placeholder stored, the current newest
                // area is saved without any popup. Later updates then have a real area to compare
                // against.
                DevicePersistency.Updates.LastAvailableArea = Definitions.Areas.LastAvailable().id;
                DevicePersistency.Save();
            }

            return popupWasShown;
        }

        private static bool NotSavedAreaYet()
        {
            return DevicePersistency.Updates.LastAvailableArea == "area_not_saved_yet";
        }

        private static bool GameWasUpdated()
        {
            // Only a strictly higher config version counts. For example, stored 3 and config 4 is
            // an update, while stored 4 and config 4 is not.
            return DevicePersistency.Updates.LastKnownVersion < Config.Version;
        }

        private static bool NewAreaWasUnlocked()
        {
            var lastAvailableArea = DevicePersistency.Updates.LastAvailableArea;
            // The placeholder is excluded, so an update on a device that never saved an area shows
            // the no-new-area popup. The area stays unsaved until the next non-update launch.
            return lastAvailableArea != "area_not_saved_yet" && lastAvailableArea != Definitions.Areas.LastAvailable().id;
        }

        public static void GatherUncollectedLoot()
        {
            GameStateService gameStateService = ServiceLocator.Get<GameStateService>();
            if (gameStateService.GameState.PeTournamentState.ShouldHaveBeenCollected)
            {
                if (ServiceLocator.Get<TournamentService>().IsTournamentUser)
                {
                    // The lambda ignores its game-state parameter and makes the collect call
                    // inside the write.
                    gameStateService.Write(gamestate => GamePlay.CollectTournamentLoot(true));
                }
                else
                {
                    PSDebug.LogError("Trying to gather uncollected tournament loot for non-tournament player.");
                    // For a player who is not in a tournament, the pending state is cleared
                    // instead of collected, after logging the mismatch.
                    gameStateService.Write(gamestate => gamestate.PeTournamentState.Clear());
                }
            }
        }

        public static void ShowUnlockCelebrationIfNeeded()
        {
            // Each check marks what it queues as seen, so calling this again inserts only newly
            // reached unlocks.
            CheckForFeatureUnlocks();
            CheckForGearUnlocks();
            CheckForTournamentReport();
        }

        private static void CheckForTournamentReport()
        {
            TournamentService tournamentService = ServiceLocator.Get<TournamentService>();
            // The flag is set only when a report is queued. A player with zero missed points is
            // checked again on later calls.
            if (tournamentService.ShowedAFKTournamentReport) return;
            int missedMatchesPoints = tournamentService.GetMissedMatchesPoints();
            if (missedMatchesPoints > 0)
            {
                ServiceLocator.Get<PopupPriorityQueueService>().Insert(new TournamentReportElement(missedMatchesPoints));
                tournamentService.ShowedAFKTournamentReport = true;
            }
        }

        private static void CheckForFeatureUnlocks()
        {
            UnlockService unlockService = ServiceLocator.Get<UnlockService>();
            IEnumerable<UnlockDefinition> unlockDefinitions = unlockService.UnlockDefinitionsForCelebrations;
            foreach (UnlockDefinition unlockDefinition in unlockDefinitions)
            {
                UnlockId unlockId = EnumCache<UnlockId>.Parse(unlockDefinition.id);
                PSAssert.IsNotNull(unlockId, string.Format("UnlockId is null for {0}", unlockDefinition.id));
                bool isUnlocked = unlockService.IsUnlocked(unlockId);
                bool celebrationSeen = Persistency.PeUnlockCelebrations.SeenUnlockCelebrations.Contains(unlockDefinition.id);
                if (isUnlocked && !celebrationSeen)
                {
                    ServiceLocator.Get<PopupPriorityQueueService>().Insert(new UnlockFeatureCelebrationElement(unlockId, unlockDefinition.CelebrationPriority));
                    // A celebration counts as seen as soon as it is queued, not when it is
                    // displayed.
                    Persistency.PeUnlockCelebrations.SetCelebrationSeen(unlockDefinition.id);
                }
            }
        }

        private static void CheckForGearUnlocks()
        {
            MissionService missionService = ServiceLocator.Get<MissionService>();
            // Blueprints with a CelebrationPriority of zero or less are never celebrated.
            IEnumerable<BlueprintDefinition> blueprintDefinitions = Definitions.Items.Blueprints.All.Where(blueprintDefinition => blueprintDefinition.CelebrationPriority > 0);
            foreach (BlueprintDefinition blueprintDefinition in blueprintDefinitions)
            {
                bool missionComplete = missionService.IsMissionComplete(blueprintDefinition.MissionUnlock);
                // This uses the same seen-celebration set as feature unlocks, keyed by blueprint
                // id.
                bool missionCelebrationSeen = Persistency.PeUnlockCelebrations.SeenUnlockCelebrations.Contains(blueprintDefinition.id);
                if (missionComplete && !missionCelebrationSeen)
                {
                    ServiceLocator.Get<PopupPriorityQueueService>().Insert(new UnlockGearCelebrationElement(blueprintDefinition));
                    Persistency.PeUnlockCelebrations.SetCelebrationSeen(blueprintDefinition.id);
                }
            }
        }
    }
}
