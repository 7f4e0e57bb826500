using System;

namespace Promises
{
    public static class Promise
    {
        /// <summary>
        /// Runs the action now and returns a promise fulfilled with its result.
        /// </summary>
        public static Promise<T> WithAction<T>(Func<T> action)
        {
            var promise = new Promise<T>();
            promise.Resolve(action());
            return promise;
        }
    }
}
