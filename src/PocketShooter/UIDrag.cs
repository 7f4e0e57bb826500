/*
 * Drags a UI element by moving one shared copy of it across the canvas rather than the element
 * itself. The component stays disabled until UIDragSetup supplies the canvas and copy. Once the
 * pointer passes a small threshold, the copy appears, scales up and follows the pointer while an
 * averaged velocity is kept. On release, DragEnd reports the copy's position, the copy shrinks and
 * hides, and a fast horizontal motion dispatches a perk flick event.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PocketShooter
{    
public class UIDrag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public float FlickVelocityThreshold = 10f;

    public event Action DragStart = () => { };
    public event Action<Vector2> DragEnd = vect => { };

    private UIDraggingCopy _draggingCopy;
    private Canvas _canvas;

    private Vector2 _velocity;
    private Vector2 _previousPosition;
    private Vector2 _startingPosition;

    private bool _setupDone;

    private RectTransform _draggingPlane;

    public object Data { get; set; }

    public bool IsDragging { get; private set; }

    public UIDraggingCopy DraggingCopy { get { return _draggingCopy; } }

    private void Awake()
    {
        // Unity may run SetCanvasAndDraggingCopy on an inactive object before its Awake, so the
        // flag keeps that earlier setup from being switched off here.
        enabled = _setupDone;
    }

    public void SetCanvasAndDraggingCopy(Canvas canvas, UIDraggingCopy draggingCopy)
    {
        _canvas = canvas;
        _draggingCopy = draggingCopy;
        _draggingPlane = _canvas.transform as RectTransform;

        PSAssert.IsNotNull(_canvas, "UIDrag: _canvas is null");
        PSAssert.IsNotNull(DraggingCopy, "UIDrag: _draggingCopy is null");
        PSAssert.Validate(_draggingPlane != null, "canvas transform not a rect transform");

        enabled = true;
        _setupDone = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }

        var toPressDistance = eventData.position - eventData.pressPosition;
        var dragDistance = toPressDistance.magnitude;
        // A drag starts only when the pointer is more than 10 screen units from its press point:
        // pressed at (100,100) and now at (106,108), the distance is exactly 10, so no drag starts
        // yet.
        if (!IsDragging && dragDistance > 10)
        {
            PSAssert.IsNotNull(_draggingPlane, "_draggingPlane is null");
            PSAssert.IsNotNull(eventData, "eventData is null");

            Vector3 pos;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_draggingPlane, eventData.position, eventData.pressEventCamera, out pos))
            {
                // The start point is kept in world space; the velocity samples are in screen space.
                _startingPosition = new Vector2(pos.x, pos.y);
            }
            IsDragging = true;
            DraggingCopy.gameObject.SetActive(true);
            _velocity = Vector3.zero;
            _previousPosition = eventData.position;
            Data = DraggingCopy;
            DragStart();
            ScaleUp();
        }

        if (IsDragging)
        {
            if (DraggingCopy != null)
            {
                // Running average in which the old velocity and each new screen delta weigh half:
                // from (0,0), a delta of (20,0) gives (10,0), and a next delta of (4,0) gives
                // (7,0).
                _velocity = (_velocity + new Vector2(eventData.position.x - _previousPosition.x, eventData.position.y - _previousPosition.y)) / 2;
                _previousPosition = eventData.position;
                SetDraggedPosition(eventData);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        Finish();
    }

    private void FireFlickEvent()
    {
        // Only horizontal speed counts, in either direction, and the copy needs a DragReference. A
        // reference with a UIPerkFuseThumbnail but no perks sends nothing; one without that
        // component sends a null perk.
        if (Math.Abs(_velocity.x) >= FlickVelocityThreshold)
        {
            if (DraggingCopy.DragReference != null)
            {
                UIPerkFuseThumbnail fuseThumbnail = DraggingCopy.DragReference.GetComponent<UIPerkFuseThumbnail>();

                if (fuseThumbnail != null)
                {
                    var perks = fuseThumbnail.Perks;
                    if(perks.Count > 0)
                    {                  
                        // The last two flags carry whether the averaged x velocity was negative or
                        // positive.
                        EventMessenger.Dispatch(new UIPerkFlickEvent(perks[0],                        
                                _startingPosition, false, false, _velocity.x < 0, _velocity.x > 0));
                    }
                }
                else
                {
                    EventMessenger.Dispatch(new UIPerkFlickEvent(null,                        
                        _startingPosition, false, false, _velocity.x < 0, _velocity.x > 0));
                }
            }
        }
    }

    private void ResetData()
    {
        _velocity = Vector2.zero;
        _previousPosition = Vector2.zero;
        _startingPosition = Vector2.zero;
    }

    private void Finish()
    {
        // Runs on every release, even one that never crossed the drag threshold; velocity is then
        // zero, so no flick fires. FireFlickEvent must come before ResetData, which clears the
        // values it reads.
        IsDragging = false;
        DragEnd(_draggingCopy.transform.position);
        ScaleDown();
        FireFlickEvent();
        ResetData();

        if (DraggingCopy != null)
        {
            DraggingCopy.gameObject.SetActive(false);
        }

    }

    private void SetDraggedPosition(PointerEventData data)
    {
        if (!enabled)
        {
            return;
        }

        var rt = DraggingCopy.GetComponent<RectTransform>();
        Vector3 pos;
        // If the screen point can't be mapped onto the canvas plane, the copy stays where it was;
        // copying the rotation keeps it aligned with the canvas.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_draggingPlane, data.position, data.pressEventCamera, out pos))
        {
            rt.transform.position = pos;
            rt.transform.rotation = _draggingPlane.transform.rotation;
        }
    }

    private void ScaleUp()
    {
        DraggingCopy.transform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.2f);
    }

    private void ScaleDown()
    {
        DraggingCopy.transform.DOScale(Vector3.one, 0.3f);
    }

    /// <summary>
    /// Left empty, but handling pointer down makes this object the press target to which Unity's
    /// event system sends OnPointerUp.
    /// </summary>
    public void OnPointerDown(PointerEventData data)
    {

    }
}

}
