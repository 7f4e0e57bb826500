using System;

namespace PocketShooter
{
    /// <summary>
    /// The mission being played (SMMissionPlayModel): the player's deaths and the highest combo
    /// over its levels, one level for most missions, several for a raid. A revive costs the gems of
    /// the "revive_cost" XP row at the number of deaths.
    /// </summary>
    public class MissionPlayService : AbstractService, IMissionPlayService
    {
        private const string REVIVE_COST = "revive_cost";

        public event Action<SMMissionPlayModel> MissionFinished = delegate { };

        /// <summary>
        /// Null while no mission is played.
        /// </summary>
        public SMMissionPlayModel MissionPlayModel { get; private set; }

        public float HighestComboCoinModifier
        {
            get { return MissionPlayModel.HighestComboCoinModifier; }
        }

        public int GetTimesDied()
        {
            return MissionPlayModel.TimesDied;
        }

        public Currency ReviveCost()
        {
            return Currency.Money(Definitions.XPs.GetByID(REVIVE_COST).GetXpForLevel(GetTimesDied()));
        }

        /// <summary>
        /// A level starts a mission unless one is played: the next level of a raid goes on with it.
        /// </summary>
        public void StartMission()
        {
            if (MissionPlayModel == null)
            {
                MissionPlayModel = new SMMissionPlayModel();
            }
        }

        public void FinishMission()
        {
            SMMissionPlayModel finishedMission = MissionPlayModel;
            MissionPlayModel = null;
            MissionFinished(finishedMission);
        }
    }
}
