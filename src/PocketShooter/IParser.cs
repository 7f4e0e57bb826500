
/*
 * Parses text into an untyped object that callers must cast.
 */
namespace PocketShooter
{
    public interface IParser
    {
	    object Parse(string text);
    }
}
