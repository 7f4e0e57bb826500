/*
 * Internal structural comparison, equality and tuple contracts using non-generic comparers;
 * declared in PocketShooter, they win name lookup there over same-named System.Collections
 * interfaces.
 */
using System.Collections;

namespace PocketShooter
{
    internal interface IStructuralComparable
    {
        int CompareTo(object that, IComparer comparer);
    }

    internal interface IStructuralEquatable
    {
        bool Equals(object that, IEqualityComparer comparer);
        int GetHashCode(IEqualityComparer comparer);
    }
}

namespace PocketShooter
{
    internal interface ITuple
    {
        int Size { get; }
        /// <summary>
        /// Any class already satisfies this member through its inherited ToString.
        /// </summary>
        string ToString();
    }
}
