/*
 * A serializable registry of ProfileDefinition entries that adds nothing to Registry.
 */
using System;

namespace PocketShooter
{
	[Serializable]
	public class Profiles : Registry<ProfileDefinition>
	{
	    public Profiles()
	    {
	    }
	}
}
