using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The id the scene gives a level item; it keys the item's row in the level config.
    /// </summary>
    public class UniqueIdentifier : MonoBehaviour
    {
        public string Id;
    }
}
