/*
 * Handler signature for game events, limited to GameEvent subclasses and returning nothing.
 */
namespace PocketShooter
{
    public delegate void EventDelegate<T>(T e) where T : GameEvent;
}
