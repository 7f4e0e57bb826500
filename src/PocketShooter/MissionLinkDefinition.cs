using System;

namespace PocketShooter
{
    /// <summary>
    /// Links two missions: the end mission stays unavailable until the start mission is complete.
    /// </summary>
    [Serializable]
    public class MissionLinkDefinition : Definition
    {
        [MustCrossCheckWith(IdType.Mission, false)]
        protected string start;
        [MustCrossCheckWith(IdType.Mission, false)]
        protected string end;

        public MissionLinkDefinition() { }

        public string Start { get { return start; } }

        public string End { get { return end; } }
    }
}
