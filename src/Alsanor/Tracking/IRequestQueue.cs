/*
 * Declares the contract for a persistent queue of URL strings, with loading, writing, peeking and
 * removal by value.
 */
namespace Alsanor.Tracking
{
    public interface IRequestQueue
    {
        void Init(string path);

        void Enqueue(string value);

        bool Dequeue(string value);

        string Peak();

        void Write();

        void Clear();

        int Count();
    }
}
