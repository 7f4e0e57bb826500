/*
 * Editor-only field attribute that checks a mission definition does not have both its goal and
 * survive timers set. Input that is not a mission definition fails.
 */
using System;
using System.Diagnostics;

namespace PocketShooter
{
    [AttributeUsage(AttributeTargets.Field)]
    [Conditional("UNITY_EDITOR")]
    public class MustHaveOnlyOneTimerSet : Attribute, ISelfContainedAttribute
    {
        public MustHaveOnlyOneTimerSet()
        {
        }

        public bool IsValid(object obj)
        {
            MissionDefinitionBase mission = obj as MissionDefinitionBase;
            if (mission == null)
            {
                return false;
            }
            // The product is zero whenever either timer is zero. For example, goal 30 with survive
            // 0 passes, but 30 and 60 give 1800 and fail.
            return mission.goal_timer * mission.survive_timer == 0;
        }

        public string Description
        {
            get
            {
                return "Testing if mission has either goal or survive timer set, but not both.";
            }
        }

        public string ErrorMessage
        {
            get
            {
                return "has both goal and survive timers set";
            }
        }

    }


} // End Namespace
