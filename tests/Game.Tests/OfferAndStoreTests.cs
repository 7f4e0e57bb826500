/*
 * Tests offer creation, expiry and store handling in a booted game. Trigger and Update run
 * OfferService calls inside State.Write and return the new or current teaser, or null. The tests
 * check that only the matching trigger and argument create an offer, that a buyer-only offer waits
 * for a recorded purchase, and that each group is offered once even after its offer expires. They
 * also check that paid purchases of an unknown product record no transaction.
 */
using Alsanor.InAppPurchase;
using PocketShooter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Offers in the booted game.</summary>
    public class OfferAndStoreTests : StartedGameTest
    {
        /// <summary>
        /// Completing StarterMission creates the starter offer. Completing LoyaltyMission creates
        /// the loyalty offer only after a purchase is on record.
        /// </summary>
        const string StarterMission = "north_america_a0_s2";
        const string LoyaltyMission = "north_america_a1_s1";

        static SMAppstoreOfferTeaser Trigger(IAPOfferTriggerType trigger, string arg)
        {
            return State.Write(() => ServiceLocator.Get<OfferService>().TryCreateNewOffer(trigger, arg));
        }

        static SMAppstoreOfferTeaser Update()
        {
            return State.Write(() => ServiceLocator.Get<OfferService>().UpdateCurrentOffer());
        }

        [Fact]
        public void AnOfferIsCreatedOnlyByItsTriggerAndArgument()
        {
            Assert.Null(Trigger(IAPOfferTriggerType.None, StarterMission));
            // A different completed mission with the right trigger type still creates nothing.
            Assert.Null(Trigger(IAPOfferTriggerType.MissionCompleted, "north_america_a0_s1"));

            var offer = Trigger(IAPOfferTriggerType.MissionCompleted, StarterMission);

            Assert.Equal("starter_offer", offer.OfferID);
            Assert.Equal("starter_bundle", offer.BundleID);
            // The expiry time is the creation time plus the duration defined for the offer.
            Assert.Equal(offer.CreatedAt + Definitions.IAPOffers.GetByID("starter_offer").duration, offer.ExpiresAt);
        }

        [Fact]
        public void ABuyerOfferNeedsAPurchaseAndAGroupIsOfferedOnce()
        {
            Assert.Null(Trigger(IAPOfferTriggerType.MissionCompleted, LoyaltyMission));

            // Records a purchase so the buyer condition of the loyalty offer is met.
            State.Write(() => Persistency.PeTransactions.AddTransaction(new PETransaction { ID = "t1", BundleID = "gems_small" }));

            Assert.Equal("loyalty_offer", Trigger(IAPOfferTriggerType.MissionCompleted, LoyaltyMission).OfferID);
            // The same trigger again returns null because that offer's group has already been
            // offered.
            Assert.Null(Trigger(IAPOfferTriggerType.MissionCompleted, LoyaltyMission));
        }

        [Fact]
        public void AStoreTransactionForAProductTheGameDoesNotKnowIsFinishedAndGrantsNothing()
        {
            var store = (StubStore)Store.GetStore();
            store.PaysNextPurchase = true;
            // Both purchases name a product that is not in the game's definitions, so no
            // transaction should be saved.
            store.Purchase("no_such_product");
            store.Purchase("no_such_product");

            Assert.False(Persistency.PeTransactions.HasTransactions());
        }

        [Fact]
        public void AnOfferExpiresAfterItsDurationAndItsGroupStaysUsed()
        {
            var offer = Trigger(IAPOfferTriggerType.MissionCompleted, StarterMission);
            int duration = offer.ExpiresAt - offer.CreatedAt;

            // Stops 60 short of ExpiresAt, so the offer is still active.
            EngineLoop.Step(duration - 60);
            Assert.NotNull(Update());
            Assert.True(ServiceLocator.Get<OfferService>().HasActiveOffer());

            // The last 60 reach ExpiresAt. The update then drops the offer and the saved offer is
            // marked Expired.
            EngineLoop.Step(60);
            Assert.Null(Update());
            Assert.False(ServiceLocator.Get<OfferService>().HasActiveOffer());
            Assert.Equal(PEOfferState.Expired, Persistency.PeOffers.Offers[0].State);
            // After expiry the group still counts as used, so the starter mission no longer
            // triggers it.
            Assert.Null(Trigger(IAPOfferTriggerType.MissionCompleted, StarterMission));
        }
    }
}
