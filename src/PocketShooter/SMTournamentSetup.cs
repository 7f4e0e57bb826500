namespace PocketShooter
{
    /// <summary>
    /// The "tournament" object of the backend setup response, built through JSONDict. No code reads
    /// a value of it yet, so it only keeps the object.
    /// </summary>
    public class SMTournamentSetup
    {
        private readonly JSONDict _json;

        public SMTournamentSetup(JSONDict json)
        {
            _json = json;
        }
    }
}
