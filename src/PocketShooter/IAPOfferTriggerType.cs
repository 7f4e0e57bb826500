/*
 * Offer triggers as a Flags enum: values combine bitwise, so new members need distinct powers of
 * two after MissionCompleted (1).
 */
using System;

namespace PocketShooter
{
    [Flags]
    public enum IAPOfferTriggerType
    {
        None = 0,
        MissionCompleted = 1
    }
}
