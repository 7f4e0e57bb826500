using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// The crafting state, saved under "crafting"; what is kept there belongs to the crafting
    /// service and is written back as it was read.
    /// </summary>
    public class PECrafting
    {
        public const string KEY = "crafting";

        public Dictionary<string, object> Crafting { get; private set; }

        public PECrafting()
        {
            Crafting = new Dictionary<string, object>();
        }

        public void FromJson(Dictionary<string, object> raw)
        {
            Crafting = (Dictionary<string, object>)raw.Get(KEY, new Dictionary<string, object>());
        }

        public Dictionary<string, object> AsJson()
        {
            return new Dictionary<string, object> { { KEY, Crafting } };
        }
    }
}
