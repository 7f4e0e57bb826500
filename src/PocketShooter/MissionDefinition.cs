using System;
namespace PocketShooter {
    /// <summary>
    /// A mission placed on the map: its id is "&lt;continent&gt;_&lt;area&gt;_&lt;mission&gt;", for example
    /// "north_america_a0_s1".
    /// </summary>
    [Serializable]
    public class MissionDefinition : MissionDefinitionBase {
        [MustCrossCheckWith(IdType.Continent, false)]
        public string continent;
        [MustMatchRegex(@"(\D*)(\d*)")]
        public string area;
        public string mission;
        /// <summary>
        /// Score needed for one, two and three medals.
        /// </summary>
        public int medal_1;
        public int medal_2;
        public int medal_3;
        public string temp_head;

        public MissionDefinition() {}

        private MissionID _missionID;
        private AreaID _areaID;

        public MissionID MissionID {
            // Built lazily from id on first access and cached afterwards.
            get { return _missionID ?? (_missionID = new MissionID(id)); }
        }

        public AreaID AreaID {
            // Parsed lazily like AreaDefinition.AreaID; a malformed area throws at that point.
            get { return _areaID ?? (_areaID = new AreaID(area)); }
        }
    }
}
