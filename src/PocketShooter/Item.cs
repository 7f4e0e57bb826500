using System;
using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// An owned amount of one item id, saved as {"id": ..., "amount": ...}. Subclasses for gear and
    /// perks override FromJson and AsJson to read and write their own keys as well.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// The id starts empty, so an item whose FromJson fails is dropped by the inventory.
        /// </summary>
        public Item()
        {
            Id = string.Empty;
        }

        public Item(string id, int amount)
        {
            Id = id;
            Amount = amount;
        }

        public string Id { get; protected set; }

        public int Amount { get; set; }

        /// <summary>
        /// Looked up by id on every read; null when no item table holds the id.
        /// </summary>
        public ItemDefinition Definition
        {
            get { return Definitions.Items.GetItemDefinition(Id); }
        }

        /// <summary>
        /// A missing "amount" counts as 1. JSON numbers arrive boxed as long, or double if they
        /// have a fraction; both convert.
        /// </summary>
        public virtual void FromJson(Dictionary<string, object> json)
        {
            Id = (string)json.Get("id", string.Empty);
            Amount = Convert.ToInt32(json.Get("amount", 1L));
        }

        public virtual Dictionary<string, object> AsJson()
        {
            var json = new Dictionary<string, object>();
            json.Add("id", Id);
            json.Add("amount", Amount);
            return json;
        }

        public override string ToString()
        {
            return string.Format("[Item Id={0} Amount={1}]", Id, Amount);
        }
    }
}
