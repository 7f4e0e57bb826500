

/*
 * Match event names, numbered 0 to 4 in declaration order.
 */
namespace PocketShooter
{
    public enum MatchEventType
    {
        search,
        search_after,
        skip,
        cancel,
        accept
    }
}
