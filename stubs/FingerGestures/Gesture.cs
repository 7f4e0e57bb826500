// Stand-in for FingerGestures' gesture events: a recognizer sends them as messages (OnTap, OnDrag) to the object
// it watches; each carries the object under the finger.
using UnityEngine;

public class Gesture
{
    public GameObject Selection { get; set; }
}

public enum ContinuousGesturePhase
{
    None = 0,
    Ended,
}

public class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase { get; set; }
}

// A drag: the movement since the last event, in screen pixels.
public class DragGesture : ContinuousGesture
{
    public Vector2 DeltaMove { get; set; }
}
