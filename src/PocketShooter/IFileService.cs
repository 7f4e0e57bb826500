/*
 * Resolves an archive by key through callbacks; only success is required, while progress and error
 * default to null.
 */
using System;

namespace PocketShooter
{
    public interface IFileService
        : IService
    {
        bool ResolveArchiveAsync( string key, Action<string> successCallback, Action<float> progressCallback = null, Action<Exception> errorCallback=null);
    }
}
