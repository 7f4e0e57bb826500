/*
 * Models tutorial arrow stages: each TutorialStageCondition maps to a set of named arrows, each
 * with a condition and a layer depth. ArrowTutorialDefinition copies that map and keeps its
 * conditions in a list sorted by ascending Priority, so stages can be read in priority order.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{

    [Serializable]
    public class TutorialArrowInfo
    {
        public string Condition;
        public int LayerDepth;

        public TutorialArrowInfo(int depth)
        {
            Condition = TutorialService.ALWAYS_TRUE; LayerDepth = depth;
        }

        public TutorialArrowInfo(string condition, int depth)
        {
            Condition = condition; LayerDepth = depth;
        }
    }

    [Serializable]
    public class TutorialStageCondition
    {

        public TutorialCondition Condition;
        public string Param;
        public int Priority;
        /// <summary>
        /// Leaves Condition at its enum default and Param null.
        /// </summary>
        public TutorialStageCondition() {
            
        
        }
                
        public TutorialStageCondition(string condition, string param, int priority)
        {
            Param = param; Priority = priority;
            Condition = TryParse(condition);
        }
        /// <summary>
        /// Enum.IsDefined needs an exact, case-sensitive name, so any other text, such as a
        /// misspelling, becomes TutorialCondition.undefined instead of throwing; a null value still
        /// throws.
        /// </summary>
        private TutorialCondition TryParse(string value) {
            if (System.Enum.IsDefined(typeof(TutorialCondition), value))
            {
                return PocketShooter.EnumUtil.ParseEnum<TutorialCondition>(value);
            }
            else {
                return TutorialCondition.undefined;
            }
        }
    }
    
    
    public class TutorialStageConditionComparer : IComparer<TutorialStageCondition>
    {
        /// <summary>
        /// Sorts ascending by Priority; equal priorities compare as 0, and List.Sort does not keep
        /// their original order.
        /// </summary>
        public int Compare(TutorialStageCondition a, TutorialStageCondition b)
        {
            if (a.Priority < b.Priority) return -1;
            if (a.Priority == b.Priority) return 0;
            return 1;
        }
    }

    [Serializable]                
    public class ArrowTutorialDefinition : Definition {
        public string condition;
        public string param;
        public string aux;
        public string path;
        /// <summary>
        /// The key type does not override equality, so a lookup needs the same instance that was
        /// used as the key.
        /// </summary>
        public Dictionary<TutorialStageCondition, Dictionary<string, TutorialArrowInfo>> ActiveArrows { get; private set; }
        public List<TutorialStageCondition> SortedConditions { get; private set; }

        /// <summary>
        /// This constructor leaves SortedConditions null; only the other one sorts.
        /// </summary>
        public ArrowTutorialDefinition() {
            ActiveArrows = new Dictionary<TutorialStageCondition, Dictionary<string, TutorialArrowInfo>>();
        }

        public ArrowTutorialDefinition(string ID, Dictionary<TutorialStageCondition, Dictionary<string, TutorialArrowInfo>> activeArrows) {
            id = ID;
            SetupActiveArrows(activeArrows);
            SetupSortedConditions();
        }

        void SetupActiveArrows(Dictionary<TutorialStageCondition, Dictionary<string, TutorialArrowInfo>> activeArrows) {
            // Copies the outer map, so later changes to the caller's dictionary do not add or drop
            // stages; the inner arrow dictionaries are shared.
            ActiveArrows = new Dictionary<TutorialStageCondition, Dictionary<string, TutorialArrowInfo>>(activeArrows);
        }

        void SetupSortedConditions() {
            SortedConditions = new List<TutorialStageCondition>(ActiveArrows.Keys);
            SortedConditions.Sort(new TutorialStageConditionComparer());
        }
    }
}
