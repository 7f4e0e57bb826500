// Stand-in for the pathfinding library's funnel modifier (straightens a path through the graph's nodes); a straight
// path needs no straightening.
using UnityEngine;

public class FunnelModifier : MonoBehaviour
{
}
