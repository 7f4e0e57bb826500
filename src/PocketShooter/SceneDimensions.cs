/*
 * Y height for floor markers: 0.01 units.
 */
using UnityEngine;

namespace PocketShooter
{
    public static class SceneDimensions
    {
        public const float FLOOR_MARKERS_Y = 0.01f;
    }
}
