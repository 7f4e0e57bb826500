/*
 * Exception types for backend failures. RemoteException and its subclasses expose their status
 * text as ErrorMessage. UserNotFoundException keeps the missing user id and wraps the HTTP error;
 * BackendSetupTask raises it on a 404.
 */
using System;

namespace PocketShooter
{
	public class RemoteException : Exception
	{
		public RemoteException (string statusText) : base (statusText)
		{
		}

		public string ErrorMessage {
			get {
				return this.Message;
			}
		}
	}

	public class ServerUnavailableRemoteException : RemoteException
	{
		public ServerUnavailableRemoteException (string status) : base (status)
		{
		}
	}

	public class ForbiddenRemoteException : RemoteException
	{
		public ForbiddenRemoteException (string message) : base (message)
		{
		}
	}

	public class BadClientVersionException : Exception
	{
		public BadClientVersionException ()
		{
		}
	}

	public class UpdateRecommendedException : Exception
	{
		/// <summary>
		/// Carries the newer client version on offer; the exception message stays the default one.
		/// </summary>
		public UpdateRecommendedException (Version latestAvailableVersion)
		{
			LatestAvailableClientVersion = latestAvailableVersion;
		}

		public Version LatestAvailableClientVersion {
			get;
			private set;
		}
	}

	public class UserNotFoundException : Exception
	{
		public string UserId;

		public UserNotFoundException (string userId, WwwErrorException reason) : base ("User not found: " + userId, reason)
		{
			this.UserId = userId;
		}
	}

	class TimeoutRemoteException : RemoteException
	{
		public TimeoutRemoteException (string message) : base (message)
		{
		}
	}
}
