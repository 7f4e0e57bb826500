/*
 * Game event carrying a flick's start position and four direction flags; the constructor accepts
 * any combination of them.
 */
using UnityEngine;

namespace PocketShooter
{
public class UIFlickEvent : GameEvent
{
    public readonly Vector2 StartingPosition;
    public readonly bool Up;
    public readonly bool Down;
    public readonly bool Left;
    public readonly bool Right;

    public UIFlickEvent(Vector2 startingPosition, bool up, bool down, bool left, bool right)
    {
        StartingPosition = startingPosition;
        Up = up;
        Down = down;
        Left = left;
        Right = right;
    }
}
}
