/*
 * Wires every UIDrag under this canvas, inactive ones included, to the canvas and the first
 * UIDraggingCopy below it. It then activates the copy so that the copy's Start can run, which
 * hides it again.
 */
using PocketShooter;
using UnityEngine;

namespace PocketShooter
{
public class UIDragSetup : MonoBehaviour
{
    private void Awake()
    {
        var canvas = GetComponent<Canvas>();
        var draggingCopy = GetComponentsInChildren<UIDraggingCopy>(true)[0];
        var dragComponents = GetComponentsInChildren<UIDrag>(true);

        PSAssert.IsNotNull(canvas, "canvas is null");
        PSAssert.IsNotNull(draggingCopy, "draggingCopy is null");
        PSAssert.IsNotNull(dragComponents, "dragComponents is null");

        foreach (var dragComponent in dragComponents)
        {
            dragComponent.SetCanvasAndDraggingCopy(canvas, draggingCopy);
        }

        draggingCopy.gameObject.SetActive(true);
    }
}
}
