/*
 * Stores definitions by id. Get logs and returns null for an unknown id, Add replaces any entry
 * with the same id, and GetKeys and All return new lists on each call.
 */
using System.Collections.Generic;

namespace PocketShooter
{
    [System.Serializable]
    public class Registry<T> where T : Definition
    {
        protected Registry()
        {
            Values = new Dictionary<string, T>();
        }

        public Dictionary<string, T> Values { get; private set; }

        public T Get(string id)
        {
            // A null id throws ArgumentNullException from the dictionary rather than returning
            // null.
            if (Values.ContainsKey(id))
            {
                return Values[id];
            }

            PSDebug.Log("Registry Could not find data: {0}", id);
            return null;
        }

        public void Add(T value)
        {
            Values[value.id] = value;
        }

        public bool Remove(T value)
        {
            // Removes whatever is stored under value.id, even if it is a different object.
            return Values.Remove(value.id);
        }

        public List<string> GetKeys()
        {
            return new List<string>(Values.Keys);
        }

        public List<T> All()
        {
            return new List<T>(Values.Values);
        }
    }
}
