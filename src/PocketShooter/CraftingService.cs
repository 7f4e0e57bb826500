using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// The player's blueprints (stackable items in the inventory) and the craft in progress, kept in
    /// the game state's PECrafting as "id" (the blueprint) and "done_at" (epoch seconds).
    /// </summary>
    public class CraftingService : AbstractService, ICraftingService
    {
        const string ID_KEY = "id";
        const string DONE_AT_KEY = "done_at";

        ICancelable _tick;
        bool _finished;

        public event CraftingTickDelegate OnTick = delegate {};
        public event Action CraftFinished = delegate {};
        public event Action CraftClaimed = delegate {};
        public event Action CraftStarted = delegate {};

        /// <summary>
        /// Null when nothing is crafting.
        /// </summary>
        public CraftingItem CraftingItem
        {
            get { return IsCraftingAnything() ? new CraftingItem() : null; }
        }

        public override void Start()
        {
            _tick = ServiceLocator.Get<IScheduler>().ScheduleTick(Tick);
        }

        protected override void DisposeManagedResources()
        {
            _tick.Dispose();
        }

        /// <summary>
        /// Runs each second; raises CraftFinished once when the craft is done.
        /// </summary>
        public void Tick(DateTime now, float delta)
        {
            OnTick();
            bool finished = ReadyToClaim();
            if (finished && !_finished)
                CraftFinished();
            _finished = finished;
        }

        public bool IsCraftingAnything()
        {
            return Crafting.ContainsKey(ID_KEY);
        }

        public bool IsCrafting(Blueprint blueprint)
        {
            return IsCraftingAnything() && (string)Crafting[ID_KEY] == blueprint.Id;
        }

        public CanCraftEnum CanCraft(Blueprint blueprint)
        {
            if (Persistency.Inventory.GetStackableAmount(blueprint.Id) == 0)
                return CanCraftEnum.NoBlueprint;
            return IsCraftingAnything() ? CanCraftEnum.AlreadyCrafting : CanCraftEnum.Yes;
        }

        public bool ReadyToClaim()
        {
            return IsCraftingAnything() && GetRemainingSeconds() == 0;
        }

        /// <summary>
        /// Gems for the seconds left, by the equation "crafting_speedup".
        /// </summary>
        public Currency SpeedupCosts()
        {
            string error = string.Empty;
            return Currency.Money((int)EquationSolver.Solve("crafting_speedup", GetRemainingSeconds(), ref error));
        }

        public int GetRemainingSeconds()
        {
            if (!IsCraftingAnything())
                return 0;
            double doneAt = Convert.ToInt64(Crafting[DONE_AT_KEY]);
            return (int)Math.Max(0, doneAt - ServiceLocator.Get<IScheduler>().UtcTimeStamp);
        }

        public bool PlayerHasBlueprint(BlueprintDefinition definition)
        {
            return Persistency.Inventory.GetStackableAmount(definition.id) > 0;
        }

        /// <summary>
        /// True when the player holds a blueprint that crafts this gear.
        /// </summary>
        public bool PlayerHasBlueprintForGear(SMGear gear)
        {
            return Definitions.Items.Blueprints.All.Any(blueprint => blueprint.crafted_id == gear.ID && PlayerHasBlueprint(blueprint));
        }

        public bool PlayerHasBlueprintForGearType(EquipmentType type)
        {
            return Definitions.Items.Blueprints.All.Any(blueprint =>
                string.Equals(blueprint.Type.ToString(), type.ToString(), StringComparison.OrdinalIgnoreCase) && PlayerHasBlueprint(blueprint));
        }

        /// <summary>
        /// Null when the player does not hold the blueprint.
        /// </summary>
        public Blueprint GetBlueprint(string id)
        {
            return Persistency.Inventory.GetStackableAmount(id) > 0 ? new Blueprint(id) : null;
        }

        /// <summary>
        /// The crafted blueprint once its craft is done.
        /// </summary>
        public IEnumerable<Blueprint> GetUnclaimedBlueprints()
        {
            return ReadyToClaim() ? new[] { new Blueprint((string)Crafting[ID_KEY]) } : new Blueprint[0];
        }

        public bool CouldCraftAny()
        {
            return !IsCraftingAnything() && Persistency.Inventory.Blueprints.Count > 0;
        }

        public CraftingStatusEnum GetCraftingStatusOfCurrentBlueprint()
        {
            if (!IsCraftingAnything())
                return CraftingStatusEnum.None;
            return ReadyToClaim() ? CraftingStatusEnum.Done : CraftingStatusEnum.Crafting;
        }

        static Dictionary<string, object> Crafting
        {
            get { return Persistency.PeCrafting.Crafting; }
        }
    }
}
