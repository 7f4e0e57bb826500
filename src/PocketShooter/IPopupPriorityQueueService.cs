/*
 * Popup queue by priority: insert, get the highest-priority element, and remove one with a bool
 * result.
 */
namespace PocketShooter
{
    public interface IPopupPriorityQueueService
    {
        void Insert( QueueElement element);

        QueueElement GetHighestPriorityElement();

        bool RemoveElement( QueueElement element);
   }
}
