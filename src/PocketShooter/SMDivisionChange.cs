namespace PocketShooter
{
    /// <summary>
    /// A move to another tournament division; DivisionDefinition is the division moved into.
    /// </summary>
    public class SMDivisionChange
    {
        public SMDivisionChange(DivisionState state, TournamentDivisionDefinition divisionDefinition)
        {
            State = state;
            DivisionDefinition = divisionDefinition;
        }

        public DivisionState State { get; private set; }

        public TournamentDivisionDefinition DivisionDefinition { get; private set; }
    }
}
