/*
 * Keeps two lists of generic popups: pooled ones waiting hidden, and ones on screen. Each public
 * Show method builds a PopupDefinition from an enum key and one value. The private Show then
 * reuses a pooled popup made from the matching prefab, or instantiates one, wires its buttons to
 * Close and lists it as visible. Close moves it from the visible list back to the pool, so one
 * prefab instance can serve popup after popup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Shows the popups. Each one comes from a pool of the generic popup prefabs; a button or the
    /// close button hides it and puts it back, then runs what the caller added to that button.
    /// There is no localisation table, so a popup names its key as its title.
    /// </summary>
    public static class UIPopupController
    {
        /// <summary>
        /// Pooled popups are matched by GameObject name, which Show sets to the prefab path.
        /// </summary>
        private static readonly List<OneButtonPopup> _pool = new List<OneButtonPopup>();
        private static readonly List<OneButtonPopup> _visible = new List<OneButtonPopup>();

        public static bool IsPopupVisible
        {
            // Destroyed Unity objects compare equal to null and are skipped, so a popup destroyed
            // while shown does not count as visible.
            get { return _visible.Any(popup => popup != null && popup.IsActive); }
        }

        public static OneButtonPopup ShowOneButtonPopup(UIPopupElementOne element, bool wide, bool showCloseButton)
        {
            // The wide flag only changes the prefab: OneButtonWide maps to the wide one-button
            // prefab, OneButton to the plain one.
            OneButtonPopup popup = Show(new PopupDefinition(wide ? PopupType.OneButtonWide : PopupType.OneButton, element.ToString(), string.Empty));
            popup.ShowCloseButton(showCloseButton);
            return popup;
        }

        public static OneButtonPopup ShowTournamentInfoPopup(UIPopupElementOne element)
        {
            return Show(new PopupDefinition(PopupType.FlexibleInfoPopup, element.ToString(), string.Empty));
        }

        public static OneButtonPopup ShowNotEnoughGemsPopup(int missingGems)
        {
            // The missing amount travels as text; for example, 25 becomes "25".
            return Show(new PopupDefinition(PopupType.InsufficientResources, UIPopupElementResources.InsufficientGems.ToString(), missingGems.ToString()));
        }

        public static OneButtonPopup ShowSuccessfulUpdateWithoutNewArea()
        {
            return Show(new PopupDefinition(PopupType.OneButton, UIPopupElementOne.SuccessfulUpdateWithoutNewArea.ToString(), Config.Version.ToString()));
        }

        public static OneButtonPopup ShowPausePopup()
        {
            return Show(new PopupDefinition(PopupType.TwoButton, UIPopupElementTwo.Pause.ToString(), string.Empty));
        }

        public static IPopup ShowTournamentReport(int pointsChange)
        {
            // Uses the InsufficientResources type, which PrefabOf sends to the default one-button
            // prefab; a change of -12 is passed as "-12".
            return Show(new PopupDefinition(PopupType.InsufficientResources, UIPopupElementResources.TournamentReport.ToString(), pointsChange.ToString()));
        }

        public static IPopup ShowFeatureUnlockCelebrationPopup(UnlockId unlockId)
        {
            return Show(new PopupDefinition(PopupType.UnlockFeatureCelebration, unlockId.ToString(), Definitions.Unlocks.GetByID(unlockId.ToString()).name));
        }

        public static IPopup ShowGearUnlockCelebrationPopup(BlueprintDefinition blueprint)
        {
            return Show(new PopupDefinition(PopupType.UnlockGearCelebration, blueprint.ID(), blueprint.name));
        }

        public static OneButtonPopup ShowTeaserForArea(AreaDefinition area)
        {
            return Show(new PopupDefinition(PopupType.Teaser, UIPopupElementTeaser.ComingSoon.ToString(), area.locale_title));
        }

        public static OneButtonPopup ShowUpdatesForArea(AreaDefinition area)
        {
            return Show(new PopupDefinition(PopupType.Teaser, UIPopupElementTeaser.JustUpdated.ToString(), area.locale_title));
        }

        /// <summary>
        /// Destroys the popups waiting in the pool.
        /// </summary>
        public static void ClearPopupPool()
        {
            foreach (OneButtonPopup popup in _pool)
                if (popup != null)
                    Object.Destroy(popup.gameObject);
            _pool.Clear();
        }

        private static OneButtonPopup Show(PopupDefinition def)
        {
            string prefab = PrefabOf(def.Type);
            // Any pooled instance of the same prefab is reused, whatever popup it showed before,
            // because Setup rewrites its content.
            OneButtonPopup popup = _pool.FirstOrDefault(p => p != null && p.name == prefab);
            if (popup != null)
            {
                _pool.Remove(popup);
            }
            else
            {
                GameObject go = GameObjectHelper.InstantiateResource(prefab);
                // Naming the instance after its prefab path is what lets the lookup above find it
                // once it is back in the pool.
                go.name = prefab;
                popup = go.GetComponent<OneButtonPopup>();
                // A prefab without the component gets one added, so every path returns a
                // OneButtonPopup.
                if (popup == null)
                    popup = go.AddComponent<OneButtonPopup>();
            }
            PSDebug.Log("UIPopupController: show {0} popup {1}", def.Type, def.Title);
            popup.Setup(def);
            // Assigning with = replaces handlers left from the popup's previous showing, so a
            // reused popup starts with only its close action on these buttons.
            popup.OnFirstButtonClick = () => Close(popup);
            popup.OnCloseButtonClick = () => Close(popup);
            _visible.Add(popup);
            popup.Activate();
            return popup;
        }

        private static void Close(OneButtonPopup popup)
        {
            popup.Hide();
            _visible.Remove(popup);
            // Hidden popups stay alive in the pool rather than being destroyed, until
            // ClearPopupPool runs.
            _pool.Add(popup);
        }

        private static string PrefabOf(PopupType type)
        {
            switch (type)
            {
                case PopupType.OneButtonWide:
                    return ResourcesFiles.PREFABS_POPUP_PREFABS_GENERIC_ONE_BUTTON_WIDE_POPUP;
                case PopupType.TwoButton:
                case PopupType.TwoButtonIllustrated:
                    return ResourcesFiles.PREFABS_POPUP_PREFABS_GENERIC_TWO_BUTTON_POPUP;
                case PopupType.ThreeButton:
                    return ResourcesFiles.PREFABS_POPUP_PREFABS_GENERIC_THREE_BUTTON_POPUP;
                default:
                    return ResourcesFiles.PREFABS_POPUP_PREFABS_GENERIC_ONE_BUTTON_POPUP;
            }
        }
    }
}
