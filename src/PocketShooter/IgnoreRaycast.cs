/*
 * Rejects every raycast hit on its graphic, so pointer events pass through to whatever lies
 * beneath.
 */
using PocketShooter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace PocketShooter {
public class IgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
{   
    // Filter raycast to ignore it
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return false; }
}
}
