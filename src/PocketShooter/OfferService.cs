using System;
using System.Linq;
using Alsanor.InAppPurchase;

namespace PocketShooter
{
	/// <summary>
	/// Time-limited offers: creates one when a trigger from the offer table fires, expires it after
	/// its duration and hands out the open one. The state lives in PEOffers; callers change it
	/// inside a GameStateService write.
	/// </summary>
	public class OfferService : AbstractService, IOfferService
	{
		/// <summary>
		/// Loads the store offers and answers with the one that is open now; the error action gets
		/// Failed when there is none or the store did not return it.
		/// </summary>
		public ICancelable GetCurrentOffer(Action<SMAppstoreOffer> successAction, Action<ProductQueryState> errorAction)
		{
			return ServiceLocator.Get<IAppStoreService>().LoadAppStoreOffers(
				offers =>
				{
					PEOffer current = FindOpenOffer();
					SMAppstoreOffer offer = current == null ? null : offers.FirstOrDefault(o => o.OfferID == current.ID);

					if (offer == null)
					{
						errorAction.Invoke(ProductQueryState.Failed);
						return;
					}

					offer.CreatedAt = current.CreatedAt;
					offer.ExpiresAt = ExpiresAt(current);
					successAction.Invoke(offer);
				},
				errorAction);
		}

		public bool HasActiveOffer()
		{
			return FindOpenOffer() != null;
		}

		/// <summary>
		/// Expires the open offers whose time is up and returns the one still open, or null.
		/// </summary>
		public SMAppstoreOfferTeaser UpdateCurrentOffer()
		{
			var offers = Persistency.PeOffers.Offers;

			if (offers == null)
			{
				return null;
			}

			foreach (PEOffer offer in offers.Where(o => o.State == PEOfferState.Open && IsExpired(o)))
			{
				offer.Expire();
			}

			PEOffer current = FindOpenOffer();
			return current == null ? null : CreateTeaser(current);
		}

		/// <summary>
		/// Creates the first offer of the table that the trigger and its argument start, whose
		/// condition holds and whose group the player has not had yet; null when there is none.
		/// </summary>
		public SMAppstoreOfferTeaser TryCreateNewOffer(IAPOfferTriggerType trigger, string arg)
		{
			PEOffers offers = Persistency.PeOffers;

			IAPOffer definition = Definitions.IAPOffers.All.FirstOrDefault(d =>
				(d.trigger & trigger) != 0
				&& d.trigger_arg == arg
				&& !offers.ContainsOfferInGroup(d.group)
				&& IsConditionMet(d.condition));

			if (definition == null)
			{
				return null;
			}

			var offer = new PEOffer(definition.ID(), definition.group, (int)ServiceLocator.Get<IScheduler>().UtcTimeStamp);
			offers.AddOffer(offer);
			PSDebug.Log("OfferService: created offer {0}", offer);

			return CreateTeaser(offer);
		}

		public void MarkOfferExecuted(SMAppstoreOffer offer)
		{
			Persistency.PeOffers.MarkOfferTaken(offer.OfferID);
		}

		public void ReopenOffer(SMAppstoreOffer offer)
		{
			Persistency.PeOffers.ReopenOffer(offer.OfferID);
		}

		private static PEOffer FindOpenOffer()
		{
			var offers = Persistency.PeOffers.Offers;
			return offers == null ? null : offers.FirstOrDefault(o => o.State == PEOfferState.Open && !IsExpired(o));
		}

		private static bool IsConditionMet(IAPOfferConditionType condition)
		{
			switch (condition)
			{
				case IAPOfferConditionType.Buyer:
					return Persistency.PeTransactions.HasTransactions();
				default:
					return true;
			}
		}

		private static bool IsExpired(PEOffer offer)
		{
			return ServiceLocator.Get<IScheduler>().UtcTimeStamp >= ExpiresAt(offer);
		}

		private static int ExpiresAt(PEOffer offer)
		{
			return offer.CreatedAt + Definitions.IAPOffers.GetByID(offer.ID).duration;
		}

		private static SMAppstoreOfferTeaser CreateTeaser(PEOffer offer)
		{
			IAPOffer definition = Definitions.IAPOffers.GetByID(offer.ID);

			return new SMAppstoreOfferTeaser
			{
				OfferID = offer.ID,
				CreatedAt = offer.CreatedAt,
				ExpiresAt = ExpiresAt(offer),
				BundleID = definition.bundle_id,
				Image = Definitions.IAPBundles.GetByID(definition.bundle_id).image
			};
		}
	}
}
