/*
 * Application exception; the third constructor builds "group - detail", e.g. ("Shop", "missing
 * {0}", 3) gives "Shop - missing 3".
 */
using System;

namespace PocketShooter
{
	public class FacadeException : ApplicationException
	{
		public FacadeException(string message)
			: base( message )
		{
		}

		public FacadeException(string message, Exception innerException)
			: base( message, innerException )
		{
		}

		public FacadeException(string group, string detailFormat, params object[] args)
			: this( string.Format( "{0} - {1}", group, string.Format( detailFormat, args ) ) )
		{
		}
	}
}
