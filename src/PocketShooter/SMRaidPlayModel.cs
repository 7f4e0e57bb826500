using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// A raid series in progress, level after level. The levels are the raid table rows with the
    /// raid mission's id, in table order; the last one is the checkout level, which ends the
    /// series. Each level plays the scene of a template pool picked from the level's pool, which is
    /// written into the mission definition, so the model must be given a clone.
    /// </summary>
    public class SMRaidPlayModel
    {
        private readonly List<RaidDefinition> _raidDefinitions;
        private int _raidLevel;
        private RaidTemplatePoolDefinition _templatePool;

        public SMRaidPlayModel(MissionDefinitionBase missionDefinition)
        {
            MissionDefinition = missionDefinition;
            _raidDefinitions = ServiceLocator.Get<IRaidService>().GetRaidDefinitions(missionDefinition);
            _raidLevel = 0;
            ApplyTemplatePool();
        }

        public MissionDefinitionBase MissionDefinition { get; private set; }

        public RaidDefinition CurrentRaidDefinition
        {
            get { return _raidDefinitions[_raidLevel]; }
        }

        public int CurrentEnemyLevel
        {
            get { return CurrentRaidDefinition.EnemyLevel; }
        }

        public bool IsCheckoutLevel
        {
            get { return _raidLevel == _raidDefinitions.Count - 1; }
        }

        /// <summary>
        /// The enemy id the current level sets for an encounter number of the level file; null for
        /// an encounter the level does not list.
        /// </summary>
        public string GetEnemyForEncounter(int encounter)
        {
            string[] encounters = CurrentRaidDefinition.Encounters;
            if (encounters == null || encounter < 0 || encounter >= encounters.Length)
            {
                return null;
            }
            return encounters[encounter];
        }

        /// <summary>
        /// Moves to the next level and returns the mission definition set up for it. After the
        /// checkout level the series is complete and null is returned.
        /// </summary>
        public MissionDefinitionBase AdvanceRaidLevel()
        {
            if (IsCheckoutLevel)
            {
                return null;
            }

            _raidLevel++;
            ApplyTemplatePool();
            return MissionDefinition;
        }

        /// <summary>
        /// Avoids the previous level's template when the pool has another one.
        /// </summary>
        private void ApplyTemplatePool()
        {
            _templatePool = ServiceLocator.Get<IRaidService>()
                .GetRandomRaidTemplatePoolDefinition(CurrentRaidDefinition.TemplatePool, _templatePool);
            PSAssert.IsNotNull(_templatePool, "no raid template for pool: {0}", CurrentRaidDefinition.TemplatePool);
            MissionDefinition.level = _templatePool.Level;
        }
    }
}
