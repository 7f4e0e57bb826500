/*
 * Boots the game and follows screen and popup flow through UICanvasController's shown and
 * dismissed events. The tests cover the boot sequence, overlays versus replacing screens, main
 * menu tabs, the energy timer, the unlock celebration queue, back key handlers and unlock-driven
 * visibility. Screens are stood in by objects named after their scenes, whose child ShowCounter
 * counts OnShow messages. Popup order comes from PopupPriorityQueueService, advanced by frames and
 * dismissals.
 */
using System;
using System.Collections.Generic;
using PocketShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>A part of a screen that the controller's OnShow message reaches (private, as in the screens).</summary>
    public class ShowCounter : MonoBehaviour
    {
        public int Shows;
        void OnShow() { Shows++; }
    }

    /// <summary>The screens and popups after a started game, each screen root built the way its scene holds it.</summary>
    public class UITests : StartedGameTest
    {
        /// <summary>
        /// Events in order, "+" for shown and "-" for dismissed, followed by the element name.
        /// </summary>
        readonly List<string> _events = new List<string>();

        /// <summary>
        /// Subscribing only here keeps events from before the call out of the list.
        /// </summary>
        void Record()
        {
            UICanvasController.Instance.OnElementShown += e => _events.Add("+" + e);
            UICanvasController.Instance.OnElementDismissed += e => _events.Add("-" + e);
        }

        /// <summary>
        /// The parent is named after the scene, and the controller's show reaches the ShowCounter
        /// on its child.
        /// </summary>
        static ShowCounter Root(string scene)
        {
            var part = new GameObject("part");
            part.transform.parent = new GameObject(scene).transform;
            return part.AddComponent<ShowCounter>();
        }

        /// <summary>
        /// Returns the first OneButtonPopup found in the scene, which is the popup currently up.
        /// </summary>
        static OneButtonPopup Popup() { return UnityEngine.Object.FindObjectOfType<OneButtonPopup>(); }

        [Fact]
        public void AfterBootANewPlayerGetsTheMenuTheMapAndTheIntroOfTheFirstMission()
        {
            Record();
            Frames(4);

            Assert.Equal(Scenes.Metagame, Application.loadedLevelName);
            // A new player gets the main menu, then the map, then the first mission's story.
            Assert.Equal(new[] { "+MainMenu", "+MissionSelection", "+Storytelling" }, _events);
        }

        [Fact]
        public void WithTheIntroSeenTheFirstMissionLoadsAtOnceAndOnceItIsDoneOnlyTheMenuComes()
        {
            // Marks the intro as seen, then boots again with that state.
            State.Write(() => Persistency.PeStorySequences.SetSequenceSeen("step00_intro"));
            Restart();
            var loading = new List<LevelLoadingEvent>();
            EventMessenger.AddListener<LevelLoadingEvent>(loading.Add);
            Record();
            Frames(6);

            // Exactly one level load and the loading screen, with no story shown.
            Assert.Single(loading);
            Assert.Contains("+LoadingScreen", _events);
            Assert.DoesNotContain("+Storytelling", _events);

            // After the first mission is finished, a further boot brings only the menu and the
            // map.
            Finish(MissionService.FirstMissionId);
            Restart();
            _events.Clear();
            Record();
            Frames(4);

            Assert.Equal(new[] { "+MainMenu", "+MissionSelection" }, _events);
        }

        [Fact]
        public void ShowReplacesTheScreenOrLaysAnOverlayAndHideAndToggleDismiss()
        {
            Frames(4);
            ShowCounter gear = Root(Scenes.GearEquip), settings = Root(Scenes.Settings), cheat = Root(Scenes.Cheat);
            Record();

            // The gear screen replaces the map, which is dismissed first. Settings comes as an
            // overlay on top.
            UICanvasController.ShowElement(UIElement.GearScreen);
            Frames(2);
            Assert.Equal(1, gear.Shows);
            UICanvasController.ShowElement(UIElement.Settings, true);
            // Toggling shows Cheat the first time and dismisses it the second.
            UICanvasController.ToggleElement(UIElement.Cheat);
            Frames(2);
            UICanvasController.HideElement(UIElement.Settings);
            UICanvasController.ToggleElement(UIElement.Cheat);

            Assert.Equal(new[] { "-MissionSelection", "+GearScreen", "+Settings", "+Cheat", "-Settings", "-Cheat" }, _events);
            Assert.False(settings.gameObject.activeInHierarchy);

            // Showing Settings again reactivates its root, so it gets a second OnShow. Cheat was
            // shown only once.
            UICanvasController.ShowElement(UIElement.Settings, true);
            Assert.True(settings.gameObject.activeInHierarchy);
            Assert.Equal(2, settings.Shows);
            Assert.Equal(1, cheat.Shows);
        }

        [Fact]
        public void TheMainMenuTabsOpenTheirScreensAndFollowScreensShownElsewhere()
        {
            // The menu is built inactive with its two buttons and five tabs in one toggle group,
            // with the map tab on.
            var go = new GameObject(Scenes.MainMenu);
            go.SetActive(false);
            var menu = go.AddComponent<UIMainMenu>();
            menu.Admin = new GameObject("admin").AddComponent<Button>();
            menu.Settings = new GameObject("settings").AddComponent<Button>();
            menu.ToggleGroup = go.AddComponent<ToggleGroup>();
            Func<Toggle> tab = () => { var t = new GameObject("tab").AddComponent<Toggle>(); t.group = menu.ToggleGroup; return t; };
            menu.MapToggleButton = tab();
            menu.MapToggleButton.isOn = true;
            menu.GearToggleButton = tab(); menu.CraftingToggleButton = tab(); menu.ShopToggleButton = tab(); menu.TournamentToggleButton = tab();
            go.SetActive(true);
            Frames(4);
            Record();

            // The armor preselection survives opening the gear tab. Switching to the shop resets
            // the type to Primary at once, before any frame passes.
            UIGearRoot.SelectedEquipmentType(EquipmentType.Armor);
            menu.GearToggleButton.isOn = true;
            Frames(2);
            Assert.Equal(EquipmentType.Armor, UIGearRoot.SelectedType);
            menu.ShopToggleButton.isOn = true;
            Assert.Equal(EquipmentType.Primary, UIGearRoot.SelectedType);
            Frames(2);
            // A screen shown from elsewhere turns on its own tab.
            UICanvasController.ShowElement(UIElement.Crafting);
            Frames(2);
            Assert.Equal(new[] { menu.CraftingToggleButton }, menu.ToggleGroup.ActiveToggles());
            // A sub-screen turns its tab on and stays.
            UICanvasController.ShowElement(UIElement.PerkInstall);
            Frames(2);

            Assert.Equal(new[] { "-MissionSelection", "+GearScreen", "-GearScreen", "+ShopEntrance", "-ShopEntrance", "+Crafting", "-Crafting", "+PerkInstall" }, _events);
            Assert.Equal(new[] { menu.GearToggleButton }, menu.ToggleGroup.ActiveToggles());
        }

        [Fact]
        public void TheEnergyTimerHidesWhileEnergyIsFull_AndComesBackWhenEnergyIsUsed()
        {
            var go = new GameObject("timer", typeof(RectTransform));
            go.SetActive(false);
            var label = go.AddComponent<UIEnergyTimer>().TimerLabel = go.AddComponent<Text>();
            go.SetActive(true);
            // With full energy, the timer deactivates itself as soon as it is enabled.
            Assert.False(go.activeSelf);
            // Using 5 energy turns the timer back on and fills its label.
            State.Write(() => ServiceLocator.Get<EnergyService>().UseEnergy(5));
            Assert.True(go.activeSelf);
            Assert.NotEmpty(label.text);
        }

        [Fact]
        public void UnlockCelebrationsShowOneAtATimeByPriorityThenByArrival()
        {
            // Finishing two missions queues four celebrations.
            Finish("north_america_a0_s1");
            Finish("north_america_a0_s2");
            State.Write(API.Updates.ShowUnlockCelebrationIfNeeded);
            var shown = new List<string>();

            // Each frame with a popup up records its title and closes it, until no popup remains.
            for (Frames(1); UIPopupController.IsPopupVisible; Frames(1))
            {
                shown.Add(Popup().Definition.Title);
                Popup().CallOnCloseClick();
            }

            Assert.Equal(new[] { "shop_enabled", "shotgun1_blueprint", "gear_shop_enabled", "armor2_blueprint" }, shown);
            // A further request after all four were shown brings none back.
            State.Write(API.Updates.ShowUnlockCelebrationIfNeeded);
            Frames(1);
            Assert.False(UIPopupController.IsPopupVisible);
        }

        [Fact]
        public void AQueueKillerDropsTheRestAndWhatComesWhileItIsUpWaitsForItsDismissal()
        {
            Frames(4);
            UICanvasController.HideElement(UIElement.Storytelling);
            var queue = ServiceLocator.Get<PopupPriorityQueueService>();
            Record();
            queue.Insert(new UnlockFeatureCelebrationElement(UnlockId.shop_enabled, 1));
            // A story element inserted with true clears the celebration queued before it; one
            // frame later the queue is empty.
            queue.Insert(new StorytellingElement(0, true));
            Frames(1);
            Assert.Empty(queue.PriorityQueue);

            // Celebrations inserted while the story is up wait, and no popup appears.
            // RemoveElement returns false for an element that was never queued.
            queue.Insert(new UnlockFeatureCelebrationElement(UnlockId.raid_enabled, 4));
            queue.Insert(new UnlockFeatureCelebrationElement(UnlockId.fusion_enabled, 3));
            Frames(2);
            Assert.False(UIPopupController.IsPopupVisible);
            Assert.False(queue.RemoveElement(new TournamentReportElement(5)));

            // Dismissing the story shows the element inserted with 3 before the one inserted with
            // 4.
            UICanvasController.HideElement(UIElement.Storytelling);
            Assert.Equal("fusion_enabled", Popup().Definition.Title);
            UICanvasController.ShowElement(UIElement.Settings, true);
            Frames(2);
            UICanvasController.HideElement(UIElement.Settings);

            // An overlay shown and hidden over the popup leaves it as the only popup, still the
            // same one.
            Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(OneButtonPopup)));
            Assert.Equal("fusion_enabled", Popup().Definition.Title);
            Assert.Equal(new[] { "+Storytelling", "-Storytelling", "+Settings", "-Settings" }, _events);
        }

        [Fact]
        public void AQueuedStoryAdvancesTheQueueOnlyWhenItIsDismissed()
        {
            Frames(4);
            UICanvasController.HideElement(UIElement.Storytelling);
            var queue = ServiceLocator.Get<PopupPriorityQueueService>();
            // A story inserted with false keeps the celebration queued behind it. An overlay
            // dismissal does not advance the queue; only the story's dismissal does.
            queue.Insert(new StorytellingElement(0, false));
            queue.Insert(new UnlockFeatureCelebrationElement(UnlockId.shop_enabled, 1));
            Frames(1);
            UICanvasController.ShowElement(UIElement.Settings, true);
            Frames(2);
            UICanvasController.HideElement(UIElement.Settings);
            Assert.False(UIPopupController.IsPopupVisible);

            UICanvasController.HideElement(UIElement.Storytelling);
            Assert.Equal("shop_enabled", Popup().Definition.Title);
        }

        [Fact]
        public void TheBackKeyRunsOnlyTheTopHandler()
        {
            var ran = new List<string>();
            Action menu = () => ran.Add("menu"), offer = () => ran.Add("offer");
            // Handlers stack up, and the escape key runs only the top one. After the top is
            // popped, the menu handler runs.
            AndroidBackButton.PushBackButtonHandler(menu);
            AndroidBackButton.PushBackButtonHandler(offer);

            EngineLoop.PressKey(KeyCode.Escape);
            Frames(2);
            AndroidBackButton.PopBackButtonHandler(offer);
            EngineLoop.PressKey(KeyCode.Escape);
            Frames(1);

            Assert.Equal(new[] { "offer", "menu" }, ran);
        }

        [Fact]
        public void AnUnlockShowsItsObjectAndALaterOneHidesIt()
        {
            var go = new GameObject("shop button");
            // The object stays inactive until shop_enabled unlocks. Finishing the first mission
            // shows it, and the later gear_shop_enabled unlock from the second mission hides it.
            go.SetActive(false);
            var unlock = go.AddComponent<UIUnlockGameObject>();
            unlock.UnlockID = UnlockId.shop_enabled;
            unlock.HideAfterID = UnlockId.gear_shop_enabled;
            go.SetActive(true);
            Frames(1);
            Assert.False(go.activeSelf);

            Finish("north_america_a0_s1");
            Assert.True(go.activeSelf);
            Finish("north_america_a0_s2");
            Assert.False(go.activeSelf);
        }
    }
}
