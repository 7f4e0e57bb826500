using System;

namespace PocketShooter
{
    /// <summary>
    /// A time-limited offer of an IAPBundle: name is its title, tag_line the line under it.
    /// </summary>
    [Serializable]
    public class IAPOffer : Definition
    {
        public string tag_line;
        [MustCrossCheckWith(IdType.IAPBundle, false)]
        public string bundle_id;
        /// <summary>
        /// A player gets at most one offer of each group.
        /// </summary>
        public string group;
        public IAPOfferTriggerType trigger;
        /// <summary>
        /// What the trigger must come with, e.g. the mission id for MissionCompleted.
        /// </summary>
        public string trigger_arg;
        public IAPOfferConditionType condition;
        /// <summary>
        /// Seconds the offer stays open after it is created.
        /// </summary>
        public int duration;

        public IAPOffer() { }
    }
}
