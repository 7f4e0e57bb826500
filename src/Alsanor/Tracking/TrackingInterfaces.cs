namespace Alsanor.Tracking
{
    /// <summary>
    /// Update takes deltaTime as an argument, so implementers get the frame time from the caller.
    /// </summary>
    public interface ILifeCycleReceiver
    {
        void Awake();
        void Start();
        void Update(float deltaTime);
        void OnApplicationPause(bool paused);
    }

    /// <summary>
    /// Init takes a path before use; Dequeue names the url to remove and returns whether it did.
    /// </summary>
    public interface IRequestQueue
    {
        void Init(string path);
        void Enqueue(string url);
        bool Dequeue(string url);
        string Peak();
        void Write();
        void Clear();
    }
}
