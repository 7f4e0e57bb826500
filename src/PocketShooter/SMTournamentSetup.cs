namespace PocketShooter
{
    /// <summary>
    /// The "tournament" object of the backend setup response, built through JSONDict.
    /// </summary>
    public class SMTournamentSetup
    {
        private readonly JSONDict _json;

        public SMTournamentSetup(JSONDict json)
        {
            _json = json;
        }

        /// <summary>
        /// The "missedMatchesPoints" value: division points from matches missed while away.
        /// </summary>
        public int MissedMatchesPoints
        {
            get { return _json.Get<int>("missedMatchesPoints"); }
        }
    }
}
