using System;
using UnityEngine;

namespace PocketShooter{// <summary>
// Handles showing and docking panels, requires RectTransform.
// Make sure to set Left and Top anchors to 0, and width and height to the width of the whole panel.
// Make sure to set blocksRaycasts. Docked panels shouldn't block raycasts.
// Set UIDockingPanel to the parent docking panel (should be on parent gameobject).
//
// Recommendation:
// Wrap your whole view in a gameobject and set the RectTransform roughly in the center.
// Make sure you also set the left & top anchors to 0. The width & height of the RectTransform should be the width & height of the whole content.
// </summary>
public class UIDockReceiver : MonoBehaviour
{
    /// <summary>
    /// Pixels the panel must travel from an edge before a release flips its state.
    /// </summary>
    public int SwipeMinDistance = 50;

    public float XOffset;

    public bool DocIsOnRightSide;
    public bool HideMenuOnShow;

    public UIDockHider UIDockHider;
    public UIDockingPanel UIDockingPanel;


    public event Action Showed = () => { };
    public event Action Docked = () => { };

    private RectTransform _rectTransform;

    private float _width;
    private bool _isDocked;
    private bool _isCounted;

    /// <summary>
    /// Shared by all receivers, so the main menu comes back only once every panel is docked.
    /// </summary>
    private static int _shownPanelCount;

    private bool ShouldShowMainMenu
    {
        // With one panel left the count is 0 after Dock decrements, so the menu returns.
        get { return _isDocked && HideMenuOnShow && _shownPanelCount == 0; }
    }

    private int Direction
    {
        // Docked x is +width on the right side and -width on the left.
        get { return DocIsOnRightSide ? 1 : -1; }
    }

    private void Awake()
    {
        PSAssert.IsNotNull(UIDockingPanel);

        _rectTransform = GetComponent<RectTransform>();
        // Width is measured once in Awake; resizing the panel later leaves the docked position and
        // the thresholds stale.
        _width = Mathf.Abs(_rectTransform.offsetMax.x - _rectTransform.offsetMin.x);
    }

    private void OnEnable()
    {
        // Every enabled panel starts docked. The popup check can skip this, leaving _isDocked
        // false.
        Dock();
    }

    public void OnDrag(float deltaX)
    {
        if (UIPopupController.IsPopupVisible)
        {
            return;
        }

        var position = _rectTransform.anchoredPosition;
        position.x += deltaX;
        // The panel is kept between fully shown at 0 and fully docked at width. For example, with
        // width 400 on the left, x stays within -400..0.
        position.x = DocIsOnRightSide ? Mathf.Clamp(position.x, 0, _width) : Mathf.Clamp(position.x, -_width, 0);
        _rectTransform.anchoredPosition = position;

        if (HideMenuOnShow)
        {
            CheckPositionToShowHideMainMenu();
        }
    }

    private void CheckPositionToShowHideMainMenu()
    {
        // While a docked panel is dragged open past the threshold the menu hides, and it reappears
        // if the panel is pulled back and no other panel is open.
        if (_isDocked)
        {
            if (PositionIsEnoughToShow)
            {
                UICanvasController.HideElement(UIElement.MainMenu);
            }
            else if (_shownPanelCount == 0)
            {
                UICanvasController.ShowElement(UIElement.MainMenu, true, null);
            }
        }
        else
        {
            // When the last open panel is dragged almost closed, the menu is shown again early.
            if (PositionIsEnoughToHide && _shownPanelCount == 1)
            {
                UICanvasController.ShowElement(UIElement.MainMenu, true, null);
            }
            else
            {
                UICanvasController.HideElement(UIElement.MainMenu);
            }
        }
    }

    public void OnToggle()
    {
        if (UIPopupController.IsPopupVisible)
        {
            return;
        }

        if (_isDocked)
        {
            Show();
        }
        else
        {
            Dock();
        }
    }

    public void Show()
    {
        if (UIPopupController.IsPopupVisible)
        {
            return;
        }

        var position = _rectTransform.anchoredPosition;
        position.x = XOffset;
        _rectTransform.anchoredPosition = position;

        if (!_isDocked)
        {
            // Position is still snapped when the panel is already shown, but the count and events
            // change only on a real transition.
            return;
        }

        if (HideMenuOnShow)
        {
            UICanvasController.HideElement(UIElement.MainMenu);
        }

        _isDocked = false;
        // Paired with the decrement in Dock, so each panel counts once.
        _shownPanelCount++;
        _isCounted = true;

        if (UIDockHider != null)
        {
            UIDockHider.Show();
        }

        Showed();
    }

    /// <summary>
    /// force lets callers dock even while a popup is visible, which blocks every other path.
    /// </summary>
    public void Dock(bool force = false)
    {
        if (UIPopupController.IsPopupVisible && !force)
        {
            return;
        }

        var position = _rectTransform.anchoredPosition;
        position.x = _width * Direction;
        _rectTransform.anchoredPosition = position;

        if (_isDocked)
        {
            return;
        }

        _isDocked = true;

        // Only a panel that Show counted is taken off the count; the first Dock from OnEnable
        // of a panel never shown is not.
        if (_isCounted)
        {
            _isCounted = false;
            _shownPanelCount--;
        }
        if (ShouldShowMainMenu)
        {          
            UICanvasController.ShowElement(UIElement.MainMenu, true, null);           
        }

        if (UIDockHider != null)
        {
            UIDockHider.Hide();
        }

        Docked();
    }

    public void OnUp()
    {
        if (UIPopupController.IsPopupVisible)
        {
            return;
        }

        // A docked panel opens once it is pulled more than SwipeMinDistance out of its docked
        // place. A shown panel closes once it is pushed more than SwipeMinDistance from fully
        // shown, and otherwise snaps back.
        if (_isDocked && PositionIsEnoughToShow || !_isDocked && !PositionIsEnoughToHide)
        {
            Show();
        }
        else
        {
            Dock();
        }
    }

    private bool PositionIsEnoughToHide
    {
        // True when the panel is more than SwipeMinDistance away from fully shown at x = 0.
        get { return Mathf.Abs(_rectTransform.anchoredPosition.x) > SwipeMinDistance; }
    }

    private bool PositionIsEnoughToShow
    {
        // True when the panel is more than SwipeMinDistance away from docked. For example, with
        // width 400 and a minimum of 50, |x| must be below 350.
        get { return Mathf.Abs(_rectTransform.anchoredPosition.x) < _width - SwipeMinDistance; }
    }
}}
