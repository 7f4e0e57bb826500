/*
 * HTTP client contract whose Post and Get return IO delegates that yield a Response when invoked.
 */
namespace Alsanor.Lambda.Network.HTTP
{
    public interface IOHttpClient
    {
        Alsanor.Lambda.System.IO<Response> Post(string endpoint, byte[] body);
        Alsanor.Lambda.System.IO<Response> Get(string endpoint);
    }
}
