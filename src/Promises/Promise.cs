using System;

namespace Promises
{
    public static class Promise
    {
        /// <summary>
        /// Runs the action now and returns a promise fulfilled with its result, or failed with the
        /// exception it threw.
        /// </summary>
        public static Promise<T> WithAction<T>(Func<T> action)
        {
            var promise = new Promise<T>();
            T value;
            try
            {
                value = action();
            }
            catch (Exception e)
            {
                promise.Reject(e);
                return promise;
            }
            promise.Resolve(value);
            return promise;
        }
    }
}
