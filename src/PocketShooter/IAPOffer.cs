using System;

namespace PocketShooter
{
    /// <summary>
    /// A time-limited offer of an IAPBundle: name is its title, tag_line the line under it.
    /// </summary>
    [Serializable]
    public class IAPOffer : Definition
    {
        public string tag_line;
        [MustCrossCheckWith(IdType.IAPBundle, false)]
        public string bundle_id;

        public IAPOffer() { }
    }
}
