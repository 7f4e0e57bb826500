/*
 * Cancelable handle that is also IDisposable and exposes IsCanceled.
 */
using System;

namespace PocketShooter
{
    public interface ICancelable : IDisposable
    {
        bool IsCanceled { get; }
    }
}
