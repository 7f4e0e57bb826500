/*
 * Base for config definitions: an ID, a display name and a parse error log, plus cloning.
 */
using System;

namespace PocketShooter
{
    public interface IDefinition : ICloneable
    {
        string ID();

        string ItemName();

        string ParseErrorLog();
    }
}
