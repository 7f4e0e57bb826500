/*
 * Blueprint crafting built around a single current CraftingItem, with events for start, finish,
 * claim and each tick. Tick(DateTime, float) has the same parameters as the Action<DateTime,
 * float> that IScheduler.Schedule and ScheduleTick accept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    public interface ICraftingService : IService
    {
        event CraftingTickDelegate OnTick;
        event Action CraftFinished;
        event Action CraftClaimed;
        event Action CraftStarted;

        bool IsCraftingAnything();
        bool IsCrafting(Blueprint blueprint);
        /// <summary>
        /// Returns a CanCraftEnum reason rather than a plain bool.
        /// </summary>
        CanCraftEnum CanCraft(Blueprint blueprint);

        bool ReadyToClaim();

        Currency SpeedupCosts();
        int GetRemainingSeconds();
        bool PlayerHasBlueprint(BlueprintDefinition definition);
        bool PlayerHasBlueprintForGear(SMGear gear);
        bool PlayerHasBlueprintForGearType(EquipmentType type);
        CraftingItem CraftingItem { get; }
        Blueprint GetBlueprint(string id);
        IEnumerable<Blueprint> GetUnclaimedBlueprints();
        bool CouldCraftAny();
        void Tick(DateTime now, float delta);
        CraftingStatusEnum GetCraftingStatusOfCurrentBlueprint();
    }
}
