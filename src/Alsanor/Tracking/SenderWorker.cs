/*
 * Runs on a background thread in a loop that sends the oldest queued URL as an HTTP GET and
 * removes it only after a 200 or 202 reply. A failed URL stays at the head and is retried, so
 * later URLs wait behind it. When the queue is empty it polls once a second for up to 21 seconds;
 * after a failure it waits up to 9 seconds. Each send result updates the shared NetworkStatus.
 * RequestStop sets a volatile flag that the loop and both waits check, and the loop ends at its
 * next check.
 */
using System;
using System.Net;
using System.Threading;
using Alsanor.Tracking.Parameters;
using Alsanor.Tracking.Tools;

namespace Alsanor.Tracking
{
    public class SenderWorker
    {
        protected IRequestQueue _queue;
        private volatile bool _shouldStop;

        private const int EMPTY_WORKER_WAITING_TIME_SECONDS = 21;
        private const int REQUEST_FAILED_WAITING_TIME_SECONDS = 9;
        private const int NETWORK_REQUEST_TIMEOUT_SECONDS = 23;

        public SenderWorker(IRequestQueue queue)
        {
            _queue = queue;
        }

        public void RequestStop()
        {
            _shouldStop = true;
        }

        public bool IsRequestedToStop()
        {
            return _shouldStop;
        }

        public void DoWork()
        {
            string url = null;

            while (!_shouldStop)
            {
                bool peakFailed = false;
                url = _queue.Peak();
                // Peak returns null only when the queue is empty.
                peakFailed = url == null;

                if (peakFailed)
                {
                    // The wait ends early as soon as a URL appears or a stop is requested.
                    Sleep(EMPTY_WORKER_WAITING_TIME_SECONDS, () => _queue.Peak() != null || _shouldStop);
                }
                else
                {
                    bool success = SendRequestAndRemoveFromQueue(url);
                    SetNetworkStatus(success);

                    if (!_shouldStop && !success)
                    {
                        // After a failure, only a stop request cuts the 9-second wait short.
                        Sleep(REQUEST_FAILED_WAITING_TIME_SECONDS, () => _shouldStop);
                    }
                }
            }
        }

        protected virtual bool SendRequestAndRemoveFromQueue(string url)
        {
            bool success = SendRequest(url);

            if (success)
            {
                // Removal is by value, so a duplicate URL queued earlier is removed instead. If
                // the queue was cleared during the send, the removal finds nothing.
                bool dequeued = _queue.Dequeue(url);
                if (!dequeued)
                {
                    Log.Info("TRACKING SENDER : AN URL THAT CAN'T BE FOUND IN QUEUE WAS SEND");
                }
            }
            else
            {
                Log.Info("TRACKING SENDER : SERVER ERROR");
            }

            return success;
        }

        protected virtual bool SendRequest(string url)
        {
            try
            {
                var request = WebRequest.Create(url) as HttpWebRequest;
                request.Method = "GET";
                // Timeout is in milliseconds, so 23 seconds becomes 23000.
                request.Timeout = NETWORK_REQUEST_TIMEOUT_SECONDS*1000;
                var response = request.GetResponse() as HttpWebResponse;
                if (response != null)
                {
                    using (response)
                    {
                        // Only 200 and 202 count as success. Any other status that returns
                        // normally is a failure, and the URL stays queued.
                        if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Accepted)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Error statuses, timeouts and unreachable hosts surface as exceptions here and
                // are reported as a failed send.
                Log.Info("TRACKING SENDER : FAILED TO SEND REQUEST " + exception.Message);
            }

            return false;
        }

        private static void SetNetworkStatus(bool success)
        {
            NetworkStatus.status = success ? NetworkStatus.NetworkStatusId.Online : NetworkStatus.NetworkStatusId.Offline;
        }

        /// <summary>
        /// Sleeps in one-second steps and checks shouldWakeUp after each step. For 21 seconds there
        /// are at most 21 checks, so a stop is noticed within about one second.
        /// </summary>
        protected virtual void Sleep(int timeSeconds, Func<bool> shouldWakeUp)
        {
            for (var i = 0; i < timeSeconds; i++)
            {
                Thread.Sleep(1000);
                if (shouldWakeUp())
                {
                    break;
                }
            }
        }
    }
}
