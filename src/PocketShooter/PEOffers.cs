/*
 * Keeps a list of offers plus a set of their group names, filled by AddOffer or by FromJson from
 * the "offers" key, and written back by AsJson. Offers are found by ID, and state changes go
 * through SetOfferState. The list stays null until AddOffer or FromJson runs, and IsOfferActive
 * and the state setters read it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace PocketShooter
{

	public class PEOffers
	{

		List<PEOffer> _offers;
		public List<PEOffer> Offers { get { return _offers; } }

		/// <summary>
		/// Entries are only ever added, never removed, so a FromJson call keeps the groups of
		/// earlier loads.
		/// </summary>
		HashSet<string> _groups = new HashSet<string>();


		public PEOffers() { }


		public PEOffers(Dictionary<string, object> json)
		{
			FromJson(json);
		}


		public bool ContainsOffer(string id)
		{
			return _offers != null && _offers.Any(offer => offer.ID == id);
		}


		public void AddOffer(PEOffer offer)
		{
			if (_offers == null)
			{
				_offers = new List<PEOffer>();
			}

			_offers.Add(offer);
			_groups.Add(offer.Group);
		}


		public bool ContainsOfferInGroup(string group)
		{
			return _groups.Contains(group);
		}


		public bool IsOfferActive(string offerID)
		{
			return _offers.Any(offer => offer.ID == offerID && offer.State == PEOfferState.Open);
		}


		public void MarkOfferTaken(string offerID)
		{
			PSDebug.Log("MarkOfferTaken: {0}, {1}", offerID, _offers.ToDebugString());
			SetOfferState(offerID, PEOfferState.Taken);
		}


		public void ReopenOffer(string offerID)
		{
			PSDebug.Log("ReopenOffer: {0}, {1}", offerID, _offers.ToDebugString());
			SetOfferState(offerID, PEOfferState.Open);
		}


		void SetOfferState(string offerID, PEOfferState state)
		{
			// If several offers share an ID, only the first one changes.
			PEOffer offer = _offers.FirstOrDefault(o => o.ID == offerID);
			PSAssert.IsNotNull(offer, "Could not find offer {0}", offerID);

			if (offer != null)
			{
				offer.State= state;
			}
		}


		#region JSON

		public void FromJson(Dictionary<string, object> json)
		{
			JSONDict data = JSONDict.Wrap(json);
			_offers = data.Get<List<PEOffer>>("offers") ?? new List<PEOffer>();
			_offers.ForEach(o => _groups.Add(o.Group));
		}


		public Dictionary<string, object> AsJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			if (_offers != null)
			{
				// With a null list, the "offers" key is left out.
				json["offers"] = _offers.Select(t => t.AsJson()).ToArray();
			}
			return json;
		}

		#endregion
	}

}
