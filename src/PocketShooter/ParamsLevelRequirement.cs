using System;

namespace PocketShooter
{
    /// <summary>
    /// The level requirement of a purchasable item (IPurchasable). No code reads a member of it
    /// yet, so it has no columns.
    /// </summary>
    [Serializable]
    public class ParamsLevelRequirement : Params
    {
        public ParamsLevelRequirement()
        {
        }
    }
}
