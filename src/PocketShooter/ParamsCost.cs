using System;

namespace PocketShooter
{
    /// <summary>
    /// A price: columns &lt;field&gt;_id (the item paid with, usually a currency id) and
    /// &lt;field&gt;_amount. Without the columns the id stays null and the amount 0.
    /// </summary>
    [Serializable]
    public class ParamsCost : Params
    {
        protected string id;
        [MustBeNonnegativeInt]
        protected int amount;

        public ParamsCost()
        {
        }

        /// <summary>
        /// A new item on every call, of any item id.
        /// </summary>
        public Item Cost()
        {
            return new Item(id, amount);
        }

        /// <summary>
        /// The price as a currency; asserts that the id is a currency id (see DefinitionIds.Types).
        /// </summary>
        public Currency CurrencyCost()
        {
            return Currency.FromDefinition(id, amount);
        }
    }
}
