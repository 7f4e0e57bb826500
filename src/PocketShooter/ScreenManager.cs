/*
 * Moves the game between scenes. Named scenes load at once, and a mission's level loads in the
 * background behind a loading screen. Starting the first mission is a chain of events: the
 * metagame scene loads, its UI context reports it is loaded, the intro story is shown if there is
 * one, and once it is seen or skipped the first story mission starts and its level loads. Each
 * handler removes its own listener when it runs, so each step fires once per start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace PocketShooter
{
    public static class ScreenManager
    {
        public const float WEIRD_UNITY_CONSTANT = 0.9f;

        public static void StartFirstMissionASAP()
        {
            // The listener is registered before the scene load is requested, so it is already in
            // place when the metagame UI reports its context loaded.
            EventMessenger.AddListener<UIContextFullyLoadedEvent>(LoadFirstStoryAndMission);
            Application.LoadLevel("MetaGameUI");
            PSDebug.LogInfo("loading metagame scene");
        }

        private static void LoadFirstStoryAndMission(UIContextFullyLoadedEvent e)
        {
            // This is removed first, so the handler runs only once, even when it leaves early on
            // an unexpected context.
            EventMessenger.RemoveListener<UIContextFullyLoadedEvent>(LoadFirstStoryAndMission);
            if (e.ContextName != "MetaContext")
            {
                Debug.LogError("loading first story mission - expected MetaContext to load: " + e.ContextName);
                return;
            }
            PSDebug.LogInfo("ScreenManager loading first story sequence");
            // This returns whether the "step00_intro" step has a sequence left to show.
            bool haveStorySequences = ServiceLocator.Get<IStoryTellingService>().SetupSequenceToShow("step00_intro");
            // Without a story sequence to show (the intro was seen already), the first mission
            // starts at once.
            if (haveStorySequences)
            {
                // OnStorySeen continues the chain once the storytelling element reports the
                // sequence as seen.
                EventMessenger.AddListener<StorySequenceSeenEvent>(OnStorySeen);
                UICanvasController.ShowElement(UIElement.Storytelling, true, null);
            }
            else
            {
                // The argument is null here, and OnStorySeen never reads it.
                OnStorySeen(null);
            }
        }

        private static void OnStorySeen(StorySequenceSeenEvent e)
        {
            EventMessenger.RemoveListener<StorySequenceSeenEvent>(OnStorySeen);
            MissionDefinition mission = Definitions.Missions.GetByID(MissionService.FirstMissionId);
            API.GamePlay.StartStoryMission(mission);
            // The level loaded is whatever the mission service reports as selected, read after
            // StartStoryMission has run.
            ScreenManager.LoadMissionLevelAsync(ServiceLocator.Get<IMissionService>().GetSelectedMission());
        }

        public static void LoadScene(string scene)
        {
            // After the load is requested, the console is cleared, the scene is logged and left as
            // a breadcrumb, stats are printed and resources are freed.
            PSAssert.ValidString(scene, "invalid scene name");
            Application.LoadLevel(scene);
            Debug.ClearDeveloperConsole();
            string msg = string.Format("loading level: {0}", scene);
            PSDebug.LogInfo(msg);
            SBSWrapper.LeaveBreadcrumb(msg);
            PerformanceUtil.PrintMemoryStats();
            PerformanceUtil.PrintUnityStats();
            PerformanceUtil.FreeResources();
        }

        public static void LoadMissionLevelAsync(MissionDefinitionBase mission)
        {
            if (mission == null || string.IsNullOrEmpty(mission.level))
            {
                PSAssert.Fail("invalid mission parameter or invalid level");
                return;
            }

            Debug.ClearDeveloperConsole();
            string msg = string.Format("loading level async: {0}, {1}", mission.level, mission.ID());
            PSDebug.LogInfo(msg);
            SBSWrapper.LeaveBreadcrumb(msg);
            UICanvasController.ShowElement(UIElement.LoadingScreen, false, null);
            PSAssert.Validate(UICanvasController.Instance != null, "uicc: no valid instance");
            // The coroutine runs on the canvas controller instance because a static class cannot
            // host Unity coroutines. That is why the instance is checked just above.
            UICanvasController.Instance.StartCoroutine(LoadLevelProgress(mission));
        }

        public static void ShowEndGame(MissionDefinitionBase mission)
        {
            // Tournament missions end in the "Tournament" scene and all other missions end in
            // "EndGame".
            if (mission.IsTournamentMission)
            {
                ScreenManager.LoadScene("Tournament");
            }
            else
            {
                ScreenManager.LoadScene("EndGame");
            }
        }

        private static IEnumerator LoadLevelProgress(MissionDefinitionBase mission)
        {
            PSAssert.Validate(mission != null, "invalid mission param");
            PSAssert.Validate(!string.IsNullOrEmpty(mission.level), "invalid level");
            PSAssert.Validate(Application.isLoadingLevel == false, "should not be loading already");
            AsyncOperation levelLoader = Application.LoadLevelAsync(mission.level);
            PSAssert.Validate(levelLoader != null, "invalid level loader async op");
            // With activation off, the loaded scene does not switch in until something holding
            // this operation, such as a LevelLoadingEvent listener, turns activation back on.
            levelLoader.allowSceneActivation = false;
            EventMessenger.Dispatch<LevelLoadingEvent>(new LevelLoadingEvent(levelLoader));
            // The coroutine yields one frame and ends; it does not wait for the load to finish.
            yield return null;
        }
    }
}
