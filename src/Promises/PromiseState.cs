/*
 * Promise state stored in one byte; Unfulfilled is 0, so a default value means not yet settled.
 */
namespace Promises
{
    public enum PromiseState : byte
    {
        Unfulfilled = 0,
        Failed = 1,
        Fulfilled = 2,
    }
}
