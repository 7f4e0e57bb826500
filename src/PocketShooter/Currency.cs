/*
 * Immutable value that pairs a CurrencyType with an amount, which the private constructor checks
 * is non-negative. Every static factory goes through that constructor. TypeAsString and ToItem
 * turn the type into a string id such as "coins" for an Item. FromDefinition goes the other way:
 * it checks the id with IsValidType, then looks it up in DefinitionIds.Types.
 */
using System;

namespace PocketShooter
{
    public struct Currency
    {
        public const string ID_COINS = "coins";
        /// <summary>
        /// This is the id that TypeAsString returns for CurrencyType.Money.
        /// </summary>
        public const string ID_GEMS = "money";
        public const string ID_TOKENS = "tokens";
        public const string ID_ENERGY = "energy";
        private readonly CurrencyType _currencyType;
        private readonly int _amount;

        private Currency(int amount, CurrencyType currencyType)
        {
            // Zero passes this check: Coins(0) is accepted and Coins(-5) is not.
            PSAssert.Validate(amount >= 0, "invalid amount");
            _amount = amount;
            _currencyType = currencyType;
        }

        public CurrencyType Type
        {
            get { return _currencyType; }
        }

        public int Amount
        {
            get { return _amount; }
        }

        public static string TypeAsString(Currency currency)
        {
            switch (currency.Type)
            {
                case CurrencyType.Coins:
                    return ID_COINS;
                case CurrencyType.Money:
                    return ID_GEMS;
                case CurrencyType.Tokens:
                    return ID_TOKENS;
                case CurrencyType.Energy:
                    return ID_ENERGY;
                default:
                    // An enum value with no case gets this placeholder instead of an exception, so
                    // ToItem still builds an Item.
                    return "unknown_currency";
            }
        }

        public Item ToItem()
        {
            return new Item(TypeAsString(this), Amount);
        }

        public static Currency Coins(int amount)
        {
            return new Currency(amount, CurrencyType.Coins);
        }

        public static Currency Money(int amount)
        {
            return new Currency(amount, CurrencyType.Money);
        }

        public static Currency Tokens(int amount)
        {
            return new Currency(amount, CurrencyType.Tokens);
        }

        public static Currency Energy(int amount)
        {
            return new Currency(amount, CurrencyType.Energy);
        }

        public static Currency FromDefinition(string id, int amount)
        {
            // The check runs before the dictionary indexer so that a failure names the unknown id.
            PSAssert.Validate(IsValidType(id), "not currency " + id);
            return new Currency(amount, DefinitionIds.Types[id]);
        }

        public static Currency FromType(CurrencyType type, int amount)
        {
            return new Currency(amount, type);
        }

        public static bool IsValidType(string id)
        {
            return DefinitionIds.Types.ContainsKey(id);
        }

        public override string ToString()
        {
            // Prints the enum name and the amount, e.g. Coins(50) gives "Coins / 50".
            return string.Format("{0} / {1}", _currencyType, _amount);
        }
    }
}
