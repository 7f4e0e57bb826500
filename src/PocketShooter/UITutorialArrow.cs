using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// A tutorial marker: its Arrow shows while the tutorial service's answer for this marker
    /// passes Evaluate. Without a tutorial service the arrow stays hidden.
    /// </summary>
    public class UITutorialArrow : MonoBehaviour
    {
        public GameObject Arrow;

        protected virtual void OnValidate()
        {
            PSAssert.IsNotNull(Arrow, "UITutorialArrow -> Arrow unassigned");
        }

        void OnEnable()
        {
            Refresh();
        }

        public void Refresh()
        {
            var tutorialService = ServiceLocator.TryGet<ITutorialService>();
            Arrow.SetActive(tutorialService != null && Evaluate(tutorialService.ShouldShowMarker(this)));
        }

        protected virtual bool Evaluate(string resultFromTutorialService)
        {
            return OnScreen() && resultFromTutorialService == TutorialService.ALWAYS_TRUE;
        }

        public bool OnScreen()
        {
            return gameObject.activeInHierarchy;
        }
    }
}
