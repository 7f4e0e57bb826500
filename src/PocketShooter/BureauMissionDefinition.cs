using System;

namespace PocketShooter
{
    /// <summary>
    /// A mission of the bureau, played at one difficulty: the table has a row per mission and
    /// difficulty, sharing the id. A slot holds one of its rewards (reward_N with amount_N).
    /// </summary>
    [Serializable]
    public class BureauMissionDefinition : MissionDefinition
    {
        public DifficultyModifier difficulty;
        public string[] reward;
        public int[] amount;

        public BureauMissionDefinition() { }
    }
}
