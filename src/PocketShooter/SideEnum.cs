
/*
 * Side assignments; unassigned is 0, so an unset value reads as unassigned.
 */
namespace PocketShooter
{
    public enum SideEnum
    {
        unassigned,
        left,
        right,
        both_left,
        both_right,
    }
}
