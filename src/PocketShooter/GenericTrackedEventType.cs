
/*
 * Names for generic tracked events, numbered implicitly from 0; ToString returns these lowercase
 * names.
 */
namespace PocketShooter
{
    public enum GenericTrackedEventType
    {
        gem_shop,
        settings,
        tlo,
        network,
        revive,
        skip,
        daily_quest,
        celebration,
        tournament
    }
}
