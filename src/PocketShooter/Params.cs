/*
 * Base for grouped fields: DefinitionParser fills a field of a subclass from columns named after
 * the field, an underscore and the member.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public abstract class Params {
        protected Params() { }
    }
}
