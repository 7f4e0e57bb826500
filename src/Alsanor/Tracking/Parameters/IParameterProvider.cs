/*
 * Lets a component add its own entries to a caller-supplied dictionary of tracking parameters.
 */
using System.Collections.Generic;

namespace Alsanor.Tracking.Parameters
{
    public interface IParameterProvider
    {
        void AddParameters(Dictionary<string, object> data);
    }
}
