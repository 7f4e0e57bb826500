/*
 * Holds the list of purchase records, which stays null until the first AddTransaction or a load.
 * HasTransactions and ContainsTransaction treat null as empty, and AsJson leaves out the
 * "transactions" key while it is null.
 */
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    public class PETransactions
    {
        private List<PETransaction> _transactions;

        public PETransactions()
        {
        }

        public PETransactions(Dictionary<string, object> json)
        {
            FromJson(json);
        }

        public List<PETransaction> Transactions
        {
            get { return _transactions; }
        }

        public bool HasTransactions()
        {
            return _transactions != null && _transactions.Count > 0;
        }

        public bool ContainsTransaction(string id)
        {
            // A linear scan comparing IDs by string equality; duplicates are not prevented by
            // AddTransaction.
            return _transactions != null && _transactions.Any(t => t.ID == id);
        }

        public void AddTransaction(PETransaction transaction)
        {
            if (_transactions == null)
            {
                _transactions = new List<PETransaction>();
            }

            _transactions.Add(transaction);
        }

        public void FromJson(Dictionary<string, object> json)
        {
            var wrapped = JSONDict.Wrap(json);
            // Replaces the whole list with whatever Get builds from the "transactions" entry.
            _transactions = wrapped.Get<List<PETransaction>>("transactions");
        }

        public Dictionary<string, object> AsJson()
        {
            var json = new Dictionary<string, object>();
            if (_transactions != null)
            {
                // Each record is turned into its own dictionary through PETransaction.AsJson,
                // giving an array.
                json["transactions"] = _transactions.Select(t => t.AsJson()).ToArray();
            }
            return json;
        }       
    }
}
