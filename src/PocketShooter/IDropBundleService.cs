/*
 * Drop rewards: a DropsModel plus an SMDropResult for each enemy kill and for raid checkout.
 */
namespace PocketShooter
{
    public interface IDropBundleService : IService
    {
        SMDropsModel DropsModel { get; }

        // for raid checkout
        SMDropResult GetAdditionalRaidCheckoutReward(RaidDefinition raidDefinition);

        SMDropResult EnemyWasKilled(EnemyDefinition enemyDefinition);
    }
}
