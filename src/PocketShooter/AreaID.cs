/*
 * Identifies an area by a text prefix and a number, such as "a0" or "b12", and steps and orders
 * them. Equality, ==, hashing and ordering all go through Prefix and Index, so two separately
 * built instances with the same parts are equal.
 */
using System;
using System.Text.RegularExpressions;

namespace PocketShooter
{
    [Serializable]
    public class AreaID : IComparable<AreaID> {
        public readonly string Prefix;
        public readonly int Index;

        public AreaID(string prefix, int index) {
            Prefix = prefix;
            Index = index;
        }

        /// <summary>
        /// The regex takes the leading non-digits as Prefix and the digits right after them as
        /// Index: "a12" gives "a" and 12. An id with no digits there leaves an empty group, and
        /// int.Parse throws.
        /// </summary>
        public AreaID(string id) {
            var match = new Regex(@"(\D*)(\d*)").Match(id);
            var groups = match.Groups;
            Prefix = groups[1].Value;
            Index = int.Parse(groups[2].Value);
        }

        public static readonly AreaID FirstArea = new AreaID("a", 0);

        public AreaID NextAreaID() { return new AreaID(Prefix, Index + 1); }
        /// <summary>
        /// Stops at index 0, so the area before "a0" is "a0" again.
        /// </summary>
        public AreaID PreviousAreaID() { return new AreaID(Prefix, Math.Max(0, Index - 1)); }

        /// <summary>
        /// Orders by prefix string first, then by index as a number, so "a9" sorts before "a10".
        /// </summary>
        public int CompareTo(AreaID other) {
            int prefixCompare = Prefix.CompareTo(other.Prefix);
            return prefixCompare == 0 ? Index - other.Index : prefixCompare;
        }

        public override bool Equals(object other) {
            return Equals(other as AreaID);
        }

        public bool Equals(AreaID other) {
            return (object)other != null && other.CompareTo(this) == 0;
        }

        public override int GetHashCode() {
            // Uses the same two parts as equality, so equal ids hash alike.
            return Prefix.GetHashCode() ^ Index;
        }

        public override string ToString() {
            return string.Format("{0}{1}", Prefix, Index);
        }

        public static bool operator ==(AreaID a, AreaID b) {
            if (Object.ReferenceEquals(a, b)) return true;
            // The object casts keep these null checks from calling this operator again.
            if ((object)a == null || (object)b == null) return false;

            return a.CompareTo(b) == 0;
        }

        public static bool operator !=(AreaID a, AreaID b) {
            return !(a == b);
        }
    }
}
