/*
 * Runs a SenderWorker on its own thread to drain the request queue, and restarts it from Update
 * when a health check finds it dead. Init must run first and starts the first worker. Pausing the
 * app stops the worker and writes the queue to disk. Resuming sets the sender running again and
 * starts a new worker. Queue only appends URLs, and the worker thread does the sending.
 */
using System.Threading;
using Alsanor.Threadsafe;
using Alsanor.Tracking.Parameters;
using Alsanor.Tracking.Tools;

namespace Alsanor.Tracking
{
    public class Sender : ILifeCycleReceiver
    {
        protected static double CheckHealthThreadDelay = 60; // In seconds

        protected Thread _workerThread;
        protected SenderWorker _worker;

        protected IRequestQueue _requestQueue;

        private bool _isInitialized = false;
        private bool _isRunning = false;

        /// <summary>
        /// Because the value starts at MaxValue, Update never runs the check before Init sets a
        /// real time.
        /// </summary>
        protected double _timeToNextCheckThreadHealth = float.MaxValue;

        public void Init(IRequestQueue requestQueue)
        {
            Log.Info("TRACKING SENDER : INITIALIZING");
            _requestQueue = requestQueue;
            StartNewWorker();

            // The first health check falls 60 seconds after Init.
            _timeToNextCheckThreadHealth = Time.EpochTime() + CheckHealthThreadDelay;

            _isInitialized = true;
            _isRunning = true;
        }

        public virtual void Queue(string url)
        {
            _requestQueue.Enqueue(url);
        }

        public void Awake() { }

        protected virtual void StartNewWorker()
        {
            Log.Info("TRACKING SENDER : STARTING WORKER");

            // The old worker is only asked to stop and its thread is not joined, so it exits after
            // its current send or one-second sleep.
            if (_worker != null)
            {
                _worker.RequestStop();
            }

            _worker = new SenderWorker(_requestQueue);
            _workerThread = new Thread(_worker.DoWork);
            _workerThread.Start();
        }

        public void Start() { }

        public void Update(float deltaTime)
        {
            double now = Time.EpochTime();
            if (now > _timeToNextCheckThreadHealth)
            {
                if (WorkerOrThreadIsDead())
                {
                    Log.Warning("TRACKING SENDER : WORKER DIED => RESTARTING");
                    StartNewWorker();
                }

                // The next check is scheduled from now, whether or not a restart happened.
                _timeToNextCheckThreadHealth = now + CheckHealthThreadDelay;
            }
        }

        private bool WorkerOrThreadIsDead()
        {
            // Dead means running and either no worker, or a worker not told to stop whose thread
            // is missing or has ended. A worker told to stop is never restarted here.
            return _isRunning
                   && (_worker == null
                       || (!_worker.IsRequestedToStop() && (_workerThread == null || !_workerThread.IsAlive)));
        }

        public void OnApplicationPause(bool paused)
        {
            if (!_isInitialized) return;

            if (!paused)
            {
                _isRunning = true;
                // A worker is started only if pausing cleared it. If the app resumes without a
                // pause, the existing worker is kept.
                if (_worker == null)
                    StartNewWorker();
            }
            else
            {
                FinishSending();
                _isRunning = false;
            }
        }

        protected virtual void FinishSending()
        {
            if (_worker != null)
            {
                _worker.RequestStop();
                _worker = null;
            }
            // Saves whatever was not sent so it survives the app being killed while paused.
            _requestQueue.Write();
        }
    }
}
