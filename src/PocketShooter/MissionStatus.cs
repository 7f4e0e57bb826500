/*
 * Mission states; active is 0, so an unset MissionStatus reads as active, not locked.
 */
namespace PocketShooter
{
    public enum MissionStatus
    {
        active,
        done,
        locked
    }
}
