/*
 * Represents an asynchronous computation as a parameterless delegate that yields a T when invoked.
 */
namespace Alsanor.Lambda.Control.Concurrent
{
    public delegate T Async<T>();
}
