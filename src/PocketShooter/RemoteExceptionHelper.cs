/*
 * Turns a failed web request's exception into a typed remote exception by HTTP status, and passes
 * other exceptions through unchanged.
 */
namespace PocketShooter
{
    /// <summary>
    /// Exceptions to handle when downloading things
    /// </summary>
    public static class RemoteExceptionHelper
    {
        public static System.Exception MapException(System.Exception rawException)
        {
            WwwErrorException wwwException = rawException as WwwErrorException;
			if( wwwException != null )
			{
				int statusCode = (int)wwwException.StatusCode;

				// Any 5xx status, such as 503, means server unavailable; 403 means forbidden;
				// every other status, including 404, becomes a plain RemoteException.
				if( statusCode >= 500 && statusCode < 600 )
				{
					return new ServerUnavailableRemoteException( wwwException.ErrorReason );
				}
				else if( statusCode == 403 ) {
					return new ForbiddenRemoteException( wwwException.ErrorReason );
				}
				else {
					return new RemoteException( wwwException.ErrorReason );
				}
			}
			
			return rawException;
        }
    }
}
