/*
 * Shows the time left on an offer. The scheduler comes from ServiceLocator, and ExpiresAt is
 * turned into a date by DateTimeExtension.FromEpoch. The gap to the scheduler's current UTC time
 * is formatted into the label.
 */
using System;

using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// Counts an offer down to its expiry in the label given, each tick, until disposed.
    /// </summary>
    public class OfferTicker : IDisposable
    {
        private readonly SMAppstoreOffer _offer;
        private readonly Text _label;
        private readonly ICancelable _tick;

        public OfferTicker(SMAppstoreOffer offer, Text label)
        {
            _offer = offer;
            _label = label;

            var scheduler = ServiceLocator.Get<IScheduler>();
            // Fills the label at once, so it is correct before the first scheduled tick arrives.
            OnTicked(scheduler.UtcNow, 0f);
            _tick = scheduler.ScheduleTick(OnTicked);
        }

        public void Dispose()
        {
            _tick.Dispose();
        }

        private void OnTicked(DateTime now, float delta)
        {
            _label.text = StringUtils.GetFormattedTime(DateTimeExtension.FromEpoch(_offer.ExpiresAt) - now);
        }
    }
}
