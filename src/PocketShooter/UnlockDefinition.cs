using System;

namespace PocketShooter
{
    /// <summary>
    /// The id is the name of an UnlockId value.
    /// </summary>
    [Serializable]
    public class UnlockDefinition : Definition
    {
        /// <summary>
        /// The mission whose completion unlocks; empty when the unlock goes by player_level.
        /// </summary>
        [MustCrossCheckWith(IdType.Mission, true)]
        protected string mission_finished;
        [MustBeNonnegativeInt]
        protected int player_level;
        protected int celebration_priority;

        public UnlockDefinition() { }

        public string MissionFinished { get { return mission_finished; } }

        public int PlayerLevel { get { return player_level; } }

        public int CelebrationPriority { get { return celebration_priority; } }
    }
}
