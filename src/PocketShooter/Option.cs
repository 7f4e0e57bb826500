using System;

namespace PocketShooter
{
    /// <summary>
    /// Holds Option.None, which converts to an empty Option&lt;T&gt; of any T.
    /// </summary>
    public static class Option
    {
        public static readonly NoneType None = new NoneType();

        public struct NoneType
        {
        }
    }

    /// <summary>
    /// A value that may be absent. A T converts to it implicitly; a null reference gives an empty option.
    /// Value is default(T) when there is none.
    /// </summary>
    public struct Option<T>
    {
        private readonly T _value;
        private readonly bool _hasValue;

        private Option(T value)
        {
            _value = value;
            _hasValue = value != null;
        }

        public bool HasValue
        {
            get { return _hasValue; }
        }

        public T Value
        {
            get { return _value; }
        }

        public bool TryGetValue(out T value)
        {
            value = _value;
            return _hasValue;
        }

        public Option<TResult> Select<TResult>(Func<T, TResult> selector)
        {
            if (!_hasValue)
            {
                return Option.None;
            }
            return selector(_value);
        }

        public void Match(Action none, Action<T> some)
        {
            if (_hasValue)
            {
                some(_value);
            }
            else
            {
                none();
            }
        }

        public static implicit operator Option<T>(T value)
        {
            return new Option<T>(value);
        }

        public static implicit operator Option<T>(Option.NoneType none)
        {
            return default(Option<T>);
        }
    }
}
