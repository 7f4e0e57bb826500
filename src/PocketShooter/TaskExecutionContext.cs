using System;
using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// What a task reads and writes while it runs, and the callbacks TaskExecutor calls when it
    /// ends: OnError when an exception was set, otherwise OnSuccess.
    /// </summary>
    public class TaskExecutionContext
    {
        public TaskExecutionContext()
        {
            Data = new Dictionary<string, object>();
            CancellationToken = new CancellationToken();
        }

        public Dictionary<string, object> Data { get; set; }

        public Action<TaskExecutionContext> OnSuccess { get; set; }

        public Action<Exception> OnError { get; set; }

        public CancellationToken CancellationToken { get; private set; }

        /// <summary>
        /// The exception the task ended with, or null.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Reading a missing key gives null.
        /// </summary>
        public object this[string key]
        {
            get { return Data.Get(key); }
            set { Data[key] = value; }
        }

        /// <summary>
        /// The default value of T when the key is missing.
        /// </summary>
        public T Get<T>(string key)
        {
            object value;
            return Data.TryGetValue(key, out value) ? (T)value : default(T);
        }

        public void SetException(Exception exception)
        {
            Exception = exception;
        }
    }
}
