using System;

namespace PocketShooter
{
    /// <summary>
    /// One level of a raid series. The id is the raid mission's id, shared by every level of the
    /// series, so a raid has several rows (see RaidService.GetRaidDefinitions).
    /// </summary>
    [Serializable]
    public class RaidDefinition : Definition
    {
        public RaidDefinition() { }
    }
}
