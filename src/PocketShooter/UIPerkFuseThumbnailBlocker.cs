using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The cover over a perk thumbnail. ActivateOpenPacks shows it as the veil of a perk just
    /// taken out of a perk pack, still to be revealed.
    /// </summary>
    public class UIPerkFuseThumbnailBlocker : MonoBehaviour
    {
        public GameObject OpenPacksVeil;

        void OnValidate()
        {
            PSAssert.IsNotNull(OpenPacksVeil);
        }

        public void ActivateOpenPacks()
        {
            OpenPacksVeil.SetActive(true);
        }
    }
}
