// Stand-in for the pathfinding library's smoothing modifier: it holds its settings; a straight path needs no
// smoothing.
using UnityEngine;

public class SimpleSmoothModifier : MonoBehaviour
{
    public bool uniformLength = true;
    public float strength = 0.5f;
}
