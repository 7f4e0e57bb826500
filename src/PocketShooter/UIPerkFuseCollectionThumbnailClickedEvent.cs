/*
 * Game event that carries the clicked fuse-collection thumbnail to its handlers.
 */
namespace PocketShooter
{
public class UIPerkFuseCollectionThumbnailClickedEvent : GameEvent
{
    public readonly UIPerkFuseThumbnail Thumbnail;
    public UIPerkFuseCollectionThumbnailClickedEvent(UIPerkFuseThumbnail thumbnail)
    {
        Thumbnail = thumbnail;
    }
}
}
