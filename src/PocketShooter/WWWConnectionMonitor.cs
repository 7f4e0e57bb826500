/*
 * Detects a stalled request by comparing its download and upload progress between calls. Nothing
 * runs on its own, so the caller must call AssertLiveliness repeatedly while the request runs.
 */
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Watches a running request: AssertLiveliness throws a TimeoutRemoteException once the
    /// request has made no progress for TIMEOUT_SECONDS of real time.
    /// </summary>
    public class WWWConnectionMonitor
    {
        private const float TIMEOUT_SECONDS = 30f;

        private readonly WWW _www;
        private float _lastProgress;
        private float _lastUploadProgress;
        private float _lastProgressTime;

        public WWWConnectionMonitor(WWW www)
        {
            _www = www;
            _lastProgress = www.progress;
            _lastUploadProgress = www.uploadProgress;
            // Real time keeps counting while the game's time scale is 0, so a paused game still
            // times out.
            _lastProgressTime = Time.realtimeSinceStartup;
        }

        public void AssertLiveliness()
        {
            float now = Time.realtimeSinceStartup;
            // A change in either progress value restarts the 30-second window.
            if (_www.progress != _lastProgress || _www.uploadProgress != _lastUploadProgress)
            {
                _lastProgress = _www.progress;
                _lastUploadProgress = _www.uploadProgress;
                _lastProgressTime = now;
            }
            else if (now - _lastProgressTime > TIMEOUT_SECONDS)
            {
                // The clock is not reset here, so every later call throws again until progress
                // moves.
                throw new TimeoutRemoteException(string.Format("No progress for {0} seconds: {1}", TIMEOUT_SECONDS, _www.url));
            }
        }
    }
}
