/*
 * Reads and changes the player's currencies, XP progress and purchase records directly on
 * Persistency.PePlayer and Persistency.PeTransactions. Charge checks the balance through CanAfford
 * and Balance, then passes a negated amount to Place. The PlaceMoney, PlaceCoins and PlaceTokens
 * helpers wrap their amount in a Currency and go through PlaceCurrency into Place. Place ends by
 * raising PlayerChanged. Player builds a new SMPlayer over the same PEPlayer on every read.
 */
using System;

namespace PocketShooter
{
    /// <summary>
    /// The player's wallet and level, kept in the game state's PEPlayer. Callers change it inside
    /// a GameStateService write; energy is handed to the EnergyService.
    /// </summary>
    public class PlayerService : AbstractService, IPlayerService
    {
        /// <summary>
        /// Both events start with an empty delegate, so they can be raised without a null check
        /// when nobody subscribes.
        /// </summary>
        public event Action PlayerChanged = delegate {};
        public event Action<int> PlayerXpChanged = delegate {};

        public SMPlayer Player
        {
            get { return new SMPlayer(Persistency.PePlayer); }
        }

        /// <summary>
        /// Changes nothing and only raises PlayerChanged, so listeners can be told to refresh on
        /// demand.
        /// </summary>
        public void Update()
        {
            PlayerChanged();
        }

        public bool CanAfford(Currency value)
        {
            return Balance(value.Type) >= value.Amount;
        }

        public void Charge(Currency value)
        {
            // The balance is checked before anything changes, then the amount is negated. For
            // example, charging 30 coins calls Place(Coins, -30).
            PSAssert.Validate(CanAfford(value), "player: can not afford {0}", value);
            Place(value.Type, -value.Amount);
        }

        public void PlaceCurrency(Currency value)
        {
            Place(value.Type, value.Amount);
        }

        /// <summary>
        /// Adds the amount to the balance of its type, or takes it off when negative (a charge).
        /// </summary>
        void Place(CurrencyType type, int amount)
        {
            PEPlayer player = Persistency.PePlayer;
            switch (type)
            {
                case CurrencyType.Coins:
                    player.Coins += amount;
                    break;
                case CurrencyType.Money:
                    player.Money += amount;
                    break;
                case CurrencyType.Tokens:
                    player.Tokens += amount;
                    break;
                case CurrencyType.Energy:
                    // A negative energy amount is made positive for UseEnergy. For example, a
                    // charge of 5 energy calls UseEnergy(5).
                    if (amount >= 0)
                        ServiceLocator.Get<EnergyService>().PlaceEnergy(amount);
                    else
                        ServiceLocator.Get<EnergyService>().UseEnergy(-amount);
                    break;
            }
            // Raised for every type, including one with no case above, which changes no balance.
            PlayerChanged();
        }

        public void PlaceMoney(int amount)
        {
            PlaceCurrency(Currency.Money(amount));
        }

        public void PlaceCoins(int amount)
        {
            PlaceCurrency(Currency.Coins(amount));
        }

        public void PlaceTokens(int amount)
        {
            PlaceCurrency(Currency.Tokens(amount));
        }

        /// <summary>
        /// A gem bundle adds its gems; an offer bundle adds its items to the inventory.
        /// </summary>
        public void PlaceBundle(IAppStoreBundle bundle)
        {
            // Each cast is tested on its own, so a bundle of neither type changes nothing. Only
            // the gem branch goes through Place and raises PlayerChanged.
            var gems = bundle as SMAppStoreBundle;
            if (gems != null)
                PlaceMoney(gems.NumGems);
            var offer = bundle as SMAppstoreOfferBundle;
            if (offer != null)
                Persistency.Inventory.Add(offer.Items);
        }

        public void AddTransaction(string transactionId, float price, string currency, string bundleId)
        {
            // iPhone builds record iTunes and every other platform records PlayStore. CreatedAt
            // truncates the scheduler's UTC timestamp to an int.
            Persistency.PeTransactions.AddTransaction(new PETransaction
            {
                ID = transactionId,
                Store = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? StoreType.iTunes : StoreType.PlayStore,
                Price = price,
                Currency = currency,
                BundleID = bundleId,
                CreatedAt = (int)ServiceLocator.Get<IScheduler>().UtcTimeStamp
            });
        }

        public int CalculateRemainingXPUntilNextLevel()
        {
            PEPlayer player = Persistency.PePlayer;
            XPDefinition curve = player.PlayerDefinition.XPDefinition;
            // Needs XPDefinition to be set on the player definition. The result is clamped at
            // zero. For example, if the next level needs 1000 XP and the player has 850, the
            // result is 150.
            return Math.Max(0, curve.GetXpForLevel(player.Level + 1) - player.Xp);
        }

        int Balance(CurrencyType type)
        {
            PEPlayer player = Persistency.PePlayer;
            switch (type)
            {
                case CurrencyType.Coins:
                    return player.Coins;
                case CurrencyType.Money:
                    return player.Money;
                case CurrencyType.Tokens:
                    return player.Tokens;
                // Energy and any other type read player.Energy, so CanAfford for energy compares
                // against that field.
                default:
                    return player.Energy;
            }
        }
    }
}
