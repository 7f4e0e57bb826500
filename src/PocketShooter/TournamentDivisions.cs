using System;

namespace PocketShooter
{
    /// <summary>
    /// The divisions in table order, lowest first.
    /// </summary>
    [Serializable]
    public class TournamentDivisions : DefinitionsRegistry<TournamentDivisionDefinition>
    {
        /// <summary>
        /// The division after the given one; none for the last division or an unknown id.
        /// </summary>
        public Option<TournamentDivisionDefinition> GetNextDivision(TournamentDivisionDefinition division)
        {
            int index = IndexOf(division);
            return index < 0 ? Option.None : GetDivisionAt(index + 1);
        }

        /// <summary>
        /// The division before the given one; none for the first division or an unknown id.
        /// </summary>
        public Option<TournamentDivisionDefinition> GetPreviousDivision(TournamentDivisionDefinition division)
        {
            int index = IndexOf(division);
            return index < 0 ? Option.None : GetDivisionAt(index - 1);
        }

        private int IndexOf(TournamentDivisionDefinition division)
        {
            // Compared by id, so a clone of a row finds its neighbours too.
            return division == null ? -1 : All.FindIndex(d => d.id == division.id);
        }

        private Option<TournamentDivisionDefinition> GetDivisionAt(int index)
        {
            if (index < 0 || index >= All.Count)
            {
                return Option.None;
            }
            return All[index];
        }
    }
}
