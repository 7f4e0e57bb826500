/*
 * Shows two drop zones while a perk thumbnail is dragged and turns a drop into a change to the
 * gear held in the IGearService selection context. The left zone removes the perk if the gear has
 * it, and the right zone tries to install it. Drag start and end events from EventMessenger switch
 * the zones on and off. The event listeners and Dropped handlers are attached in OnEnable and
 * detached in OnDisable, so both zones react only while this component is enabled.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace PocketShooter
{
    public class UIPerkInstallDropAreas : MonoBehaviour
    {
        public UIDrop DropAreaLeft;
        public UIDrop DropAreaRight;

        private void Awake()
        {
            // Awake runs before OnEnable attaches the Dropped handlers, so both zones start hidden
            // until the first drag starts.
            DropAreaLeft.InitAndDeactivate();
            DropAreaRight.InitAndDeactivate();
        }

        private void OnEnable()
        {
            EventMessenger.AddListener<UIPerkDragStartEvent>(OnPerkStartDrag);
            EventMessenger.AddListener<UIPerkDragEndEvent>(OnPerkEndDrag);

            DropAreaLeft.Dropped += DropAreaLeftOnDropped;
            DropAreaRight.Dropped += DropAreaRightOnDropped;
        }

        private void OnDisable()
        {
            EventMessenger.RemoveListener<UIPerkDragStartEvent>(OnPerkStartDrag);
            EventMessenger.RemoveListener<UIPerkDragEndEvent>(OnPerkEndDrag);

            DropAreaLeft.Dropped -= DropAreaLeftOnDropped;
            DropAreaRight.Dropped -= DropAreaRightOnDropped;
        }

        private void OnPerkStartDrag(UIPerkDragStartEvent perkDragStartEvent)
        {
            DropAreaLeft.gameObject.SetActive(true);
            DropAreaRight.gameObject.SetActive(true);

            Audio.PlaySFX("sfx_ui_loading_bar_start_1");
        }

        private void OnPerkEndDrag(UIPerkDragEndEvent perkDragEndEvent)
        {
            StartCoroutine(DisableDropAreasAfterEndOfFrame());

            // The sound started in OnPerkStartDrag is stopped right away, while the zones are
            // hidden only after the frame ends.
            Audio.StopSFX("sfx_ui_loading_bar_start_1");
        }

        /// <summary>
        /// If we don't wait for the end of the frame, the UI will not properly respond to the drop event.
        /// </summary>
        private IEnumerator DisableDropAreasAfterEndOfFrame()
        {
            yield return new WaitForEndOfFrame();
            DropAreaLeft.gameObject.SetActive(false);
            DropAreaRight.gameObject.SetActive(false);
        }

        private void DropAreaLeftOnDropped(object data)
        {
            var gearToModify = ServiceLocator.Get<IGearService>().SelectionContext.Gear;
            var perkToModify = GetPerkFromDropData(data);
            // A removal happens only when the gear already holds this perk; otherwise the other
            // sound plays and the gear is left unchanged.
            if (gearToModify.IsAlreadyAdded(perkToModify))
            {
                Audio.PlaySFX("sfx_ui_slot_perk_4");
                API.Gear.RemovePerkFromGear(gearToModify, perkToModify);
            }
            else
            {
                Audio.PlaySFX("sfx_ui_slot_perk_5");
            }
        }

        private void DropAreaRightOnDropped(object data)
        {
            var perkToModify = GetPerkFromDropData(data);
            var gearToModify = ServiceLocator.Get<IGearService>().SelectionContext.Gear;
            // This mirrors the left zone: a perk that is already added only plays a sound, and any
            // other perk goes to TryInstallPerk.
            if (gearToModify.IsAlreadyAdded(perkToModify))
            {
                Audio.PlaySFX("sfx_ui_slot_perk_5");
            }
            else
            {
                Audio.PlaySFX("sfx_ui_slot_perk_4");

                PerkInstallMessage message;
                var success = API.Gear.TryInstallPerk(gearToModify, perkToModify, out message);
                if (!success)
                {
                    // This default covers any PerkInstallMessage the switch does not match. A
                    // failed install is only logged here and gives the player no other feedback.
                    string errorString = "PerkInstall: unknown error.";
                    switch (message)
                    {
                        case PerkInstallMessage.AllSlotsAreOccupied:
                            errorString = "PerkInstall: all slots occupied.";
                            break;
                        case PerkInstallMessage.IsAlreadyAdded:
                            errorString = "PerkInstall: trying to add duplicate perk.";
                            break;
                        case PerkInstallMessage.ExceedsInstallPoints:
                            errorString = "PerkInstall: exceeding install points.";
                            break;
                    }
                    PSDebug.LogError(errorString);
                }
            }
        }

        private static SMPerk GetPerkFromDropData(object data)
        {
            // The drop data is expected to be the dragged GameObject carrying a UIPerkThumb. Only
            // the first entry of PerksBeingDragged is used, so dropping a grouped thumb acts on
            // one perk.
            var sourceThumb = (data as GameObject).GetComponent<UIPerkThumb>();
            PSAssert.IsNotNull(sourceThumb, "sourceThumb is null");

            var perkItems = sourceThumb.PerksBeingDragged;
            PSAssert.IsNotNull(perkItems, "perkItems is null");

            return perkItems[0];
        }
    }
}
