/*
 * Drives the UI as additively loaded scenes. Init hands over a UIContext, lets it create itself,
 * and shows the context's default screen once enough scene loads have finished. Show either
 * reactivates a cached root or starts the Load coroutine. Load, Shown and Hide share the root
 * cache, the shown and loading lists, and the current non-additive screen. ShowElement,
 * HideElement and ToggleElement all go through Instance, so Init or a controller already in the
 * scene must exist before they are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PocketShooter
{
    /// <summary>
    /// Opens and closes the UI elements. Each element is the scene Scenes names for it, loaded
    /// additively the first time and found by its root object, which carries the scene's name.
    /// A shown root is activated and gets the OnShow message; a hidden one is deactivated.
    /// An element shown additively lies over the current screen; any other one replaces it.
    /// </summary>
    public class UICanvasController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. OnDestroy clears it only if it still points to the destroyed controller,
        /// so destroying an older controller leaves a newer one in place.
        /// </summary>
        public static UICanvasController Instance { get; private set; }

        /// <summary>
        /// Both events start with empty delegates, so Shown and Hide can raise them without a null
        /// check.
        /// </summary>
        public event Action<UIElement> OnElementShown = delegate { };
        public event Action<UIElement> OnElementDismissed = delegate { };

        /// <summary>
        /// Filled by Load even when the scene has no matching root. A null entry makes the next
        /// Show load the scene again.
        /// </summary>
        private readonly Dictionary<UIElement, GameObject> _roots = new Dictionary<UIElement, GameObject>();
        /// <summary>
        /// Holds elements counted as shown, including those whose root is null.
        /// </summary>
        private readonly List<UIElement> _shown = new List<UIElement>();
        /// <summary>
        /// Holds elements whose scene load is still running. When Hide removes an element from this
        /// list, Load leaves that root inactive instead of showing it.
        /// </summary>
        private readonly List<UIElement> _loading = new List<UIElement>();
        /// <summary>
        /// Only one non-additive screen is current at a time; None when there is none.
        /// </summary>
        private UIElement _currentScreen = UIElement.None;

        private UIContext _context;
        /// <summary>
        /// Counts every finished Load since Init, not only loads started for the context.
        /// </summary>
        private int _levelsLoaded;

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }

        /// <summary>
        /// The scene holds the controller; without one, Init makes it.
        /// </summary>
        public static void Init(UIContext context)
        {
            // AddComponent runs Awake at once, which sets Instance, so the lines below use the new
            // controller.
            if (Instance == null)
                new GameObject("UICanvasController").AddComponent<UICanvasController>();
            PSDebug.Log("UICanvasController: init {0}", context.Name);
            Instance._context = context;
            Instance._levelsLoaded = 0;
            context.Create();
            // If the context needs no additional levels, this shows its default screen right away.
            Instance.CheckContextLoaded();
        }

        public static void ShowElement(UIElement element, bool additive = false, Action onShown = null)
        {
            Instance.Show(element, additive, onShown);
        }

        public static void HideElement(UIElement element)
        {
            Instance.Hide(element);
        }

        public static void ToggleElement(UIElement element)
        {
            // During a load the element is in neither list, so Show is called and returns early;
            // the load still ends by showing it.
            if (Instance._shown.Contains(element))
                Instance.Hide(element);
            else
                Instance.Show(element, true, null);
        }

        /// <summary>
        /// A scene loaded on top brings an event system of its own; all but the first are
        /// destroyed, so that one event system handles the input.
        /// </summary>
        public static void DeleteEventSystem()
        {
            foreach (EventSystem eventSystem in FindObjectsOfType(typeof(EventSystem)).Skip(1))
                Destroy(eventSystem.gameObject);
        }

        private void Show(UIElement element, bool additive, Action onShown)
        {
            // A repeated call while the element is shown or loading is ignored, and that call's
            // onShown is never invoked.
            if (element == UIElement.None || _shown.Contains(element) || _loading.Contains(element))
                return;
            // For example, with Map current, Show(Shop, false) hides Map and makes Shop current,
            // while Show(TopBar, true) leaves Map current.
            if (!additive)
            {
                if (_currentScreen != UIElement.None)
                    Hide(_currentScreen);
                _currentScreen = element;
            }
            PSDebug.Log("UICanvasController: show {0} (scene {1})", element, SceneOf(element));
            GameObject root;
            if (_roots.TryGetValue(element, out root) && root != null)
                Shown(element, root, onShown);
            else
                StartCoroutine(Load(element, onShown));
        }

        private IEnumerator Load(UIElement element, Action onShown)
        {
            _loading.Add(element);
            string scene = SceneOf(element);
            // StartCoroutine runs Load synchronously up to this yield, so the element is already
            // in _loading when Show returns.
            yield return Application.LoadLevelAdditiveAsync(scene);
            GameObject root = GameObject.Find(scene);
            if (root == null)
                PSDebug.LogWarning("UICanvasController: scene {0} holds no root object", scene);
            _roots[element] = root;
            // An element hidden or replaced while it loaded stays hidden.
            if (_loading.Remove(element))
                Shown(element, root, onShown);
            else if (root != null)
                root.SetActive(false);
            // Loads that finish after the context is done also increase this count;
            // CheckContextLoaded then returns because _context is null.
            _levelsLoaded++;
            CheckContextLoaded();
        }

        private void Shown(UIElement element, GameObject root, Action onShown)
        {
            // Recorded even without a root, so a later Hide still finds the element and raises the
            // dismissal.
            _shown.Add(element);
            if (root != null)
            {
                root.SetActive(true);
                root.BroadcastMessage("OnShow");
            }
            if (onShown != null)
                onShown();
            OnElementShown(element);
        }

        private void Hide(UIElement element)
        {
            // Hiding an element that is still loading only cancels its pending show.
            // _currentScreen and OnElementDismissed are left untouched in that case.
            if (_loading.Remove(element) || !_shown.Remove(element))
                return;
            if (_currentScreen == element)
                _currentScreen = UIElement.None;
            PSDebug.Log("UICanvasController: hide {0}", element);
            GameObject root;
            if (_roots.TryGetValue(element, out root) && root != null)
                root.SetActive(false);
            OnElementDismissed(element);
        }

        private void CheckContextLoaded()
        {
            if (_context == null || _levelsLoaded < _context.NumberOfAdditionalLevels)
                return;
            UIContext context = _context;
            // Cleared before Show because the default screen's own Load calls CheckContextLoaded
            // again. This keeps the fully-loaded event to one dispatch per Init.
            _context = null;
            Show(context.DefaultScreen(), false, null);
            PSDebug.Log("UICanvasController: {0} fully loaded", context.Name);
            EventMessenger.Dispatch(new UIContextFullyLoadedEvent(context.Name));
        }

        private static string SceneOf(UIElement element)
        {
            // Some elements share a scene: MissionSelection and Map, StartLevelScreen and
            // StartLevel, Cheat and IngameCheat. Because roots are keyed by element, each of these
            // loads its scene separately on its first show.
            switch (element)
            {
                case UIElement.ScoreScreen: return Scenes.EndGame;
                case UIElement.MissionSelection: return Scenes.Map;
                case UIElement.MissionDebrief: return Scenes.MissionDebrief;
                case UIElement.GearScreen: return Scenes.GearEquip;
                case UIElement.PerkInstall: return Scenes.PerkInstall;
                case UIElement.PerkFusion: return Scenes.PerkFusion;
                case UIElement.LoadingScreen: return Scenes.Loading;
                case UIElement.RaidCheckoutScreen: return Scenes.RaidCheckout;
                case UIElement.Bureau: return Scenes.Bureau;
                case UIElement.Ingame: return Scenes.Ingame;
                case UIElement.Cheat: return Scenes.Cheat;
                case UIElement.TopBar: return Scenes.Topbar;
                case UIElement.PopupBigPerk: return Scenes.PopupBigPerk;
                case UIElement.StartLevelScreen: return Scenes.StartLevel;
                case UIElement.RaidOverviewScreen: return Scenes.RaidOverview;
                case UIElement.Shop: return Scenes.Shop;
                case UIElement.Map: return Scenes.Map;
                case UIElement.Crafting: return Scenes.Crafting;
                case UIElement.StartLevel: return Scenes.StartLevel;
                case UIElement.PerksBook: return Scenes.PerksBook;
                case UIElement.Tooltips: return Scenes.Tooltips;
                case UIElement.MainMenu: return Scenes.MainMenu;
                case UIElement.Storytelling: return Scenes.Storytelling;
                case UIElement.ShopEntrance: return Scenes.ShopEntrance;
                case UIElement.ShopGearType: return Scenes.ShopGearType;
                case UIElement.ShopGemsType: return Scenes.ShopGemsType;
                case UIElement.ShopPerkPackBuy: return Scenes.ShopPerkPackBuy;
                case UIElement.ShopPerkPackOpen: return Scenes.ShopPerkPackOpen;
                case UIElement.IngameCheat: return Scenes.Cheat;
                case UIElement.Settings: return Scenes.Settings;
                case UIElement.TimeLimitedOffer: return Scenes.TimeLimitedOffer;
                case UIElement.DailyQuests: return Scenes.DailyQuests;
                case UIElement.TournamentSignUp: return Scenes.SignUp;
                case UIElement.DivisionRanking: return Scenes.DivisionRanking;
                case UIElement.Matchmaking: return Scenes.Matchmaking;
                case UIElement.TournamentProfile: return Scenes.Profile;
                case UIElement.TournamentAfterMatch: return Scenes.TournamentAfterMatch;
                case UIElement.ShopEnergyType: return Scenes.ShopEnergyType;
                case UIElement.TournamentOutcome: return Scenes.TournamentOutcome;
                case UIElement.TournamentLoot: return Scenes.TournamentLoot;
                case UIElement.TournamentLootReveal: return Scenes.LootReveal;
                case UIElement.TournamentPromotion: return Scenes.Promotion;
                case UIElement.AnimatedBackground: return Scenes.AnimatedBackground;
                // Any element not listed here throws. Show filters out None before calling
                // SceneOf.
                default: throw new ArgumentException(element.ToString());
            }
        }
    }
}
