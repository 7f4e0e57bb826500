/*
 * Carries no data; receivers react to the event's type alone, passed through EventMessenger.
 */
using UnityEngine;

namespace PocketShooter
{
    public class HeatingCooldownFinishEvent : GameEvent
    {
    }
}
