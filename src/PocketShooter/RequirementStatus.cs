/*
 * Traffic-light statuses from Red (0) to Green (3).
 */
using UnityEngine;

namespace PocketShooter
{
    public enum RequirementStatus
    {
        Red,
        Orange,
        Yellow,
        Green
    }
}
