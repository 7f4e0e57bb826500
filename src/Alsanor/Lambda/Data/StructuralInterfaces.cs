/*
 * Internal interfaces for ordering, equality and hashing through a comparer the caller supplies,
 * and for tuples that report their element count.
 */
namespace Alsanor.Lambda.Data
{
    internal interface IStructuralComparable
    {
        /// <summary>
        /// The result follows the usual CompareTo sign: negative, zero or positive.
        /// </summary>
        int CompareTo(object that, global::System.Collections.IComparer comparer);
    }

    internal interface IStructuralEquatable
    {
        bool Equals(object that, global::System.Collections.IEqualityComparer comparer);
        int GetHashCode(global::System.Collections.IEqualityComparer comparer);
    }

    internal interface ITuple
    {
        int Size { get; }
        string ToString();
    }
}
