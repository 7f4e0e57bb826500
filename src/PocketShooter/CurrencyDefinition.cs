using System;

namespace PocketShooter
{
    /// <summary>
    /// One row of the currencies table: a currency as an item, with id one of the DefinitionIds.Types
    /// keys. It adds nothing to ItemDefinition.
    /// </summary>
    [Serializable]
    public class CurrencyDefinition : ItemDefinition
    {
        public CurrencyDefinition()
        {
        }
    }
}
