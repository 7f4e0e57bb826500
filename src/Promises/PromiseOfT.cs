using System;

namespace Promises
{
    /// <summary>
    /// A value that arrives later. The producer calls Resolve or Reject once; consumers attach
    /// callbacks with Then, which run at once when the promise is already settled.
    /// </summary>
    public class Promise<T>
    {
        private readonly object _lock = new object();
        private T _value;
        private Exception _error;
        private Action<T> _onFulfilled;
        private Action<Exception> _onFailed;

        public PromiseState State { get; private set; }

        public void Resolve(T value)
        {
            Action<T> callbacks;
            lock (_lock)
            {
                EnsureUnfulfilled();
                _value = value;
                State = PromiseState.Fulfilled;
                callbacks = _onFulfilled;
                _onFulfilled = null;
                _onFailed = null;
            }
            if (callbacks != null)
            {
                callbacks(value);
            }
        }

        public void Reject(Exception error)
        {
            Action<Exception> callbacks;
            lock (_lock)
            {
                EnsureUnfulfilled();
                _error = error;
                State = PromiseState.Failed;
                callbacks = _onFailed;
                _onFulfilled = null;
                _onFailed = null;
            }
            if (callbacks != null)
            {
                callbacks(error);
            }
        }

        /// <summary>
        /// Either callback may be null. Returns this promise, so calls can be chained.
        /// </summary>
        public Promise<T> Then(Action<T> onFulfilled, Action<Exception> onFailed = null)
        {
            PromiseState state;
            lock (_lock)
            {
                state = State;
                if (state == PromiseState.Unfulfilled)
                {
                    _onFulfilled += onFulfilled;
                    _onFailed += onFailed;
                    return this;
                }
            }

            if (state == PromiseState.Fulfilled && onFulfilled != null)
            {
                onFulfilled(_value);
            }
            else if (state == PromiseState.Failed && onFailed != null)
            {
                onFailed(_error);
            }
            return this;
        }

        private void EnsureUnfulfilled()
        {
            if (State != PromiseState.Unfulfilled)
            {
                throw new InvalidOperationException("Promise is already " + State);
            }
        }
    }
}
