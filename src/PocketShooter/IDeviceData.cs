/*
 * Device data exposed as a string-keyed dictionary for JSON output.
 */
using System.Collections.Generic;

namespace PocketShooter
{
	public interface IDeviceData
	{
        Dictionary<string, object> AsJson();
 	}
}
