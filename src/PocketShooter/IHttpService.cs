/*
 * Fetches bytes through callbacks, reports float progress and takes a CancellationToken; unlike
 * most services here it does not extend IService.
 */
using System;
using System.Threading;

namespace PocketShooter
{
    public interface IHttpService

    {
        void GetBytes( Action<byte[]> successCallback, Action<Exception> errorCallback, Action<float> reportProgress, CancellationToken cancel);
    }
}
