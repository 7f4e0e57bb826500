/*
 * On its first start, makes every active child graphic pass raycasts through, then hides itself
 * until a drag shows it.
 */
using System.Linq;
using PocketShooter;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter {
public class UIDraggingCopy : MonoBehaviour
{
    public GameObject DragReference;

    private void Start()
    {
        var references = GetComponentsInChildren<Graphic>().ToList();
        references.ForEach(g => g.AddComponent<IgnoreRaycast>());
        gameObject.SetActive(false);
    }
}
}
