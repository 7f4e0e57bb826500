/*
 * Tutorial arrow markers: whether to show one (answered as a string), trying to show it, hiding
 * it, and an OnRefresh event.
 */
using System;

namespace PocketShooter
{
    public interface ITutorialService : IService
    {
        event Action OnRefresh;
        string ShouldShowMarker(UITutorialArrow uiElement);
        bool TryShowMarker(UITutorialArrow uiElement);
        void HideMarker(UITutorialArrow uiElement);

        void Update();
    }
}
