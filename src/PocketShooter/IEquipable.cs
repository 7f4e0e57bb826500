/*
 * Definitions that can be equipped carry an EquipmentType slot.
 */
using System;

namespace PocketShooter
{
    public interface IEquipable : ICloneable, IDefinition
    {
        EquipmentType EquipmentType { get; }
    }
}
