using System;
using System.Text.RegularExpressions;

namespace PocketShooter
{
    /// <summary>
    /// A mission id such as "north_america_a0_s1". It equals another id with the same text, and
    /// orders by its area ("a0"), then by the number of its mission ("s1"), then by the text.
    /// </summary>
    [Serializable]
    public class MissionID : IComparable<MissionID> {
        private readonly string _id;
        private readonly AreaID _areaID;
        private readonly int _missionNumber;

        /// <summary>
        /// An id that does not end in "&lt;area&gt;_&lt;mission&gt;", such as an empty one, is kept as
        /// it is, but has no area and sorts before every id that has one.
        /// </summary>
        public MissionID(string id) {
            _id = id ?? string.Empty;
            var match = new Regex(@"(?:^|_)([^_\d]*\d+)_[^_\d]*(\d+)$").Match(_id);
            if (match.Success) {
                _areaID = new AreaID(match.Groups[1].Value);
                _missionNumber = int.Parse(match.Groups[2].Value);
            }
        }

        public int CompareTo(MissionID other) {
            if ((object)other == null) return 1;

            bool hasArea = (object)_areaID != null;
            bool otherHasArea = (object)other._areaID != null;
            if (hasArea != otherHasArea) {
                return hasArea ? 1 : -1;
            }

            if (hasArea) {
                int areaCompare = _areaID.CompareTo(other._areaID);
                if (areaCompare != 0) return areaCompare;

                int missionCompare = _missionNumber.CompareTo(other._missionNumber);
                if (missionCompare != 0) return missionCompare;
            }

            // The text decides last, so only equal ids compare as 0.
            return string.CompareOrdinal(_id, other._id);
        }

        public override bool Equals(object other) {
            var otherID = other as MissionID;
            return (object)otherID != null && otherID._id == _id;
        }

        public override int GetHashCode() {
            return _id.GetHashCode();
        }

        public override string ToString() {
            return _id;
        }
    }
}
