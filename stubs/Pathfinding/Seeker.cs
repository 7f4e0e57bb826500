// Stand-in for the pathfinding library's Seeker, the component that searches paths on the scene's graphs. There are
// no graphs here: AIPath takes the straight line to its target as the path.
using UnityEngine;

public class Seeker : MonoBehaviour
{
}
