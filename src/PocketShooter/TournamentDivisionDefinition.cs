using System;

namespace PocketShooter
{
    /// <summary>
    /// A tournament division within its league, such as division "II" of league "silver".
    /// </summary>
    [Serializable]
    public class TournamentDivisionDefinition : Definition
    {
        /// <summary>
        /// A roman numeral: Analytics reports its length as the division number.
        /// </summary>
        [MustNotBeNullOrEmptyString]
        protected string division;
        [MustNotBeNullOrEmptyString]
        protected string league;

        public TournamentDivisionDefinition() { }

        public string DivisionName { get { return division; } }

        public string LeagueName { get { return league; } }
    }
}
