namespace PocketShooter
{
    /// <summary>
    /// Queues the report of the tournament points won or lost while away. It has no celebration
    /// priority of its own and comes after every celebration.
    /// </summary>
    public class TournamentReportElement : QueueElement
    {
        public readonly int PointsChange;

        public TournamentReportElement(int pointsChange) : base(int.MaxValue, false)
        {
            PointsChange = pointsChange;
        }
    }
}
