/*
 * Lists energy bundles; the refill time is an Option, so it may hold no value.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
    public interface IEnergyService : IService
    {
        List<SMEnergyBundle> GetEnergyBundles();
        Option<DateTime> GetRefillCompleteTime();
    }
}
