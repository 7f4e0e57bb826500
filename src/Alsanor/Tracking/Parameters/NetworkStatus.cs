/*
 * Shares the last known online or offline state across threads.
 */
namespace Alsanor.Tracking.Parameters
{
    public static class NetworkStatus
    {
        public enum NetworkStatusId { Online=0, Offline };

        /// <summary>
        /// The sender worker thread writes this field; volatile makes the latest write visible to
        /// other threads.
        /// </summary>
        public static volatile NetworkStatusId status;
    }
}
