using System;

namespace Promises
{
    /// <summary>
    /// A value that arrives later. The producer calls Resolve or Reject once; a consumer attaches
    /// a callback with Then, which runs at once when the promise is already fulfilled and never
    /// when it failed.
    /// </summary>
    public class Promise<T>
    {
        private T _value;
        private Action<T> _onFulfilled;

        public PromiseState State { get; private set; }

        public void Resolve(T value)
        {
            _value = value;
            State = PromiseState.Fulfilled;
            Action<T> callbacks = _onFulfilled;
            _onFulfilled = null;
            if (callbacks != null)
            {
                callbacks(value);
            }
        }

        /// <summary>
        /// The error itself goes to the producer's own error handling; the callbacks are dropped.
        /// </summary>
        public void Reject(Exception error)
        {
            State = PromiseState.Failed;
            _onFulfilled = null;
        }

        public void Then(Action<T> onFulfilled)
        {
            if (State == PromiseState.Unfulfilled)
            {
                _onFulfilled += onFulfilled;
            }
            else if (State == PromiseState.Fulfilled)
            {
                onFulfilled(_value);
            }
        }
    }
}
