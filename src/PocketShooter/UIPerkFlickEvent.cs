/*
 * Flick event that also carries the perk the flick applies to.
 */
using UnityEngine;

namespace PocketShooter
{
public class UIPerkFlickEvent : UIFlickEvent
{
    public readonly SMPerk Perk;

    public UIPerkFlickEvent(SMPerk perk, Vector2 startPos, bool up, bool down, bool left, bool right)
        : base(startPos, up, down, left, right)
    {
        Perk = perk;
    }
}
}
