
/*
 * Exposes a raid play model.
 */
namespace PocketShooter
{
    public interface IRaidPlayService : IService
    {
        SMRaidPlayModel RaidPlayModel { get; }
    }
}
