/*
 * Levelable definitions: a level cap, an XP definition and a gear category.
 */
using System;

namespace PocketShooter
{
    public interface ILevelable : ICloneable, IDefinition
    {
        int LevelCap { get; }

        XPDefinition XPDefinition { get; }

        GearCategory Category { get; }
    }
}
