/*
 * Maps task ids from function definitions to task classes and builds tasks by reflection. It picks
 * the constructor whose parameter types match the runtime types of the definition's parameters.
 * Create falls back to a DebugTask carrying the definition when the id is unknown or no
 * constructor fits, so callers always receive a task. HasValidParameters does the same lookup but
 * returns false in those cases, and otherwise asks the built task whether its arguments are valid.
 * Equals checks whether a definition, or any child of a concurrent definition, resolves to a given
 * task type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PocketShooter 
{
    public static class TaskFactory 
    {
        public const string TypeDebug = "debug";
        public const string TypeConcurrent = "concurrent";
        public const string TypeState = "state";
        public const string TypeEvent = "event";

        /// <summary>
        /// Keys are the ids used in definitions, and several map to differently named classes. For
        /// example, "fire" builds FireAtPlayerTask and "interact" builds DisableComputerTask.
        /// </summary>
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type> 
        {
            { TypeDebug, typeof(DebugTask) },
            { TypeConcurrent, typeof(ConcurrentTask) },
            { "cover", typeof(CoverTask) },
            { "despawn", typeof(DespawnTask) },
            { "die", typeof(DieTask) },
            { TypeEvent, typeof(EventTask) },
            { "fire", typeof(FireAtPlayerTask) },
            { "fire_at", typeof(DirectionalFireTask) },
            { "fire_between", typeof(AngularFireTask) },
            { "interact", typeof(DisableComputerTask) },
            { "melee", typeof(MeleeTask) },
            { "move", typeof(MoveTask) },
            { "reload", typeof(ReloadTask) },
            { "schedule", typeof(ScheduleTask) },
            { "seek", typeof(SeekTask) },
            { "seek_and_stop", typeof(SeekAndStopTask) },
            { "show_indicator", typeof(ShowIndicatorTask) },
            { "stand", typeof(StandTask) },
            { TypeState, typeof(StateTask) },
            { "teleport", typeof(TeleportTask) },
            { "wait", typeof(WaitTask) },
            { "hopper_cover", typeof(HopperCoverTask) },
            { "hopper_vulnerable", typeof(HopperVulnerableTask) },
            { "hopper_wait_locked", typeof(HopperWaitLockedTask) },
            { "animate", typeof(AnimateTask) },
            { "enemy_xl_melee", typeof(EnemyXlMeleeTask) },
            { "effect", typeof(EffectTask) },
            { "invul", typeof(InvulTask) },
            { "dispatch", typeof(DispatchTask) },
            { "targetable", typeof(TargetableTask) },
        };

        public static bool IsValidTask(FunctionDefinition task) 
        {
            return Types.ContainsKey(task.id);
        }

        public static bool HasValidParameters(FunctionDefinition task) 
        {
            if (!IsValidTask(task))
                return false;

            var type = Types[task.id];
            // The constructor is chosen from each parameter's runtime type, that is, from what the
            // parsed values actually are. A null parameter would make GetType throw here.
            var parameterTypes = task.Parameters.Select(x => x.GetType()).ToArray();
            var constructor = type.GetConstructor(parameterTypes);

            if (constructor == null)
                return false;

            // A throwaway instance is built only to run its own IsValid. Definition is set first,
            // in the same order as in Create.
            var t = (Task) constructor.Invoke(task.Parameters.ToArray());
            t.Definition = task;
            return t.IsValid();
        }

        public static Task Create(FunctionDefinition definition) 
        {
            if (!Types.ContainsKey(definition.id)) 
            {
                Debug.LogWarning("Task type invalid: " + definition.id);
                // An unknown id still yields a task: after a warning, a DebugTask holding the
                // definition is returned.
                return CreateDebugTask(definition);
            }

            var type = Types[definition.id];
            var parameterTypes = definition.Parameters.Select(x => x.GetType()).ToArray();
            var constructor = type.GetConstructor(parameterTypes);

            if (constructor == null) 
            {
                // The message lists the parameter count and each runtime type, for example 2
                // parameters shown as System.Double, System.Boolean.
                Debug.LogError("No constructor for task " + type + " matches the required parameters (" + definition.Parameters.Count + "): "
                               + string.Join(", ", parameterTypes.Select(x => x + string.Empty).ToArray()));
                return CreateDebugTask(definition);
            }

            var task = (Task) constructor.Invoke(definition.Parameters.ToArray());
            task.Definition = definition;
            return task;
        }

        private static Task CreateDebugTask(FunctionDefinition definition) 
        {
            return new DebugTask {
                Definition = definition
            };
        }

        public static bool Equals(FunctionDefinition definition, Type type) 
        {
            // A concurrent definition's parameters are themselves definitions and are checked
            // recursively, so any matching child returns true. Otherwise the method falls through
            // and compares the concurrent id itself.
            if (definition.id == TypeConcurrent) 
            {
                foreach (FunctionDefinition taskDefinition in definition.Parameters) 
                {
                    if (Equals(taskDefinition, type))
                        return true; 
                }
            }

            var result = false;

            // An id missing from the map throws KeyNotFoundException. The exception is written to
            // the console and the result stays false.
            try 
            {
                result = Types[definition.id] == type;
            } catch (Exception e) 
            {
                Console.WriteLine(e);
            }

            return result;
        }
    }
}
