using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// Item ids with a fixed meaning in code.
    /// </summary>
    public static class DefinitionIds
    {
        /// <summary>
        /// The item ids of the currencies, the same ids Currency.TypeAsString gives and the
        /// currencies table holds.
        /// </summary>
        public static readonly Dictionary<string, CurrencyType> Types = new Dictionary<string, CurrencyType>
        {
            { Currency.ID_COINS, CurrencyType.Coins },
            { Currency.ID_GEMS, CurrencyType.Money },
            { Currency.ID_TOKENS, CurrencyType.Tokens },
            { Currency.ID_ENERGY, CurrencyType.Energy }
        };
    }
}
