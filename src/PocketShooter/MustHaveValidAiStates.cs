/*
 * Validates an AI profile. It first walks every state once to catch duplicate state ids and to
 * collect two kinds of names: event names declared by event conditions, and the state and event
 * names targeted by "state" and "event" tasks in the schedules of predicates with a positive
 * chance. It then checks that every targeted state exists in the profile and every targeted event
 * is declared somewhere in it. The first problem found stops validation, and its text is kept for
 * ErrorMessage.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    [AttributeUsage(AttributeTargets.Field)]
    [Conditional("UNITY_EDITOR")]
    public class MustHaveValidAiStates: Attribute, ISelfContainedAttribute
    {
        private string _errorMessage = string.Empty;

        public MustHaveValidAiStates() : base()
        {
        }

        public bool IsValid(object obj)
        {
            // Ensure this is a valid target.
            ProfileDefinition profile = obj as ProfileDefinition;
            // A null input, an input that is not a profile, and a profile with no states all
            // report the same empty-profile message.
            if ((profile == null) || (profile.States.Count == 0))
            {
                _errorMessage = "is an empty AI profile";
                return false;
            }

            // Inspect AI profile states.
            HashSet<string> uniqueStates = new HashSet<string>();
            // References are gathered across all states before any are checked, so a task may
            // target a state or event declared later in the list.
            HashSet<string> usedStates = new HashSet<string>();
            HashSet<string> usedEvents = new HashSet<string>();
            HashSet<string> definedEvents = new HashSet<string>();
            foreach (AIStateDefinition state in profile.States)
            {
                // Check for duplicate states.
                if (uniqueStates.Contains(state.id))
                {
                    _errorMessage = string.Format("has duplicate state defined: {0}", state.id);
                    return false;
                }
                uniqueStates.Add(state.id);

                // Inspect all schedule related scripts within the state.
                foreach (Condition condition in state.Conditions)
                {
                    // Capture all defined event names.
                    EventCondition eventCondition = condition as EventCondition;
                    if (eventCondition != null)
                    {
                        // Declared events are pooled for the whole profile, so an event declared
                        // under one state satisfies references from any other state.
                        definedEvents.Add(eventCondition.EventName);
                    }

                    // Inspect all schedule tasks in all predicates,
                    // but only capture state and event task references.
                    foreach (Predicate predicate in condition.Definition.Predicates)
                    {
                        // Predicates with a chance of zero or less are skipped, so their schedules
                        // are neither loaded nor checked.
                        if (predicate.Chance > 0)
                        {
                            // Schedules are looked up by name in the global AI definitions. For
                            // "state" and "event" tasks, the first parameter is cast to string and
                            // taken as the target name.
                            ScheduleDefinition schedule = Definitions.AI.Schedules.Get(predicate.Schedule);
                            foreach (FunctionDefinition function in schedule.Tasks)
                            {
                                if (function.id == "state")
                                {
                                    usedStates.Add((string)(function.Parameters[0]));
                                }
                                if (function.id == "event")
                                {
                                    usedEvents.Add((string)(function.Parameters[0]));
                                }
                            }
                        }
                    }
                }
            }

            // Test every used state to ensure it's a valid state.
            foreach(string stateName in usedStates)
            {
                // Targets are resolved only against this profile's own states, so a name defined
                // in another profile still fails.
                AIStateDefinition matchingState = profile.States.FirstOrDefault(state => (state.id == stateName));
                if (matchingState == null)
                {
                    _errorMessage = string.Format("has schedule(s) with state task(s) referencing an invalid state: {0}", stateName);
                    return false;
                }
            }

            // Test every used event to ensure it was actually found to be defined.
            foreach(string eventName in usedEvents)
            {
                // An event name counts as valid only if some event condition in this profile
                // declared it.
                bool found = definedEvents.Contains(eventName);
                if (!found)
                {
                    _errorMessage = string.Format("contains schedules with an invalid event name: {0}", eventName);
                    return false;
                }
            }

            return true;
        }

        public string Description
        {
            get
            {
                return "Testing if AI profile contains at least one AI state.";
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
        }

    } // End Class
} // End Namespace
