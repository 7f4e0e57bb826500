namespace PocketShooter
{
    /// <summary>
    /// Queues the time-limited offer screen for an offer.
    /// </summary>
    public class TimeLimitedOfferElement : QueueElement
    {
        public readonly SMAppstoreOffer Offer;

        public TimeLimitedOfferElement(SMAppstoreOffer offer, int priority) : base(priority, false)
        {
            Offer = offer;
        }
    }
}
