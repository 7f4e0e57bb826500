/*
 * Contract for objects that receive lifecycle calls: Awake, Start, per-frame Update with elapsed
 * time, and pause changes.
 */
namespace Alsanor.Tracking
{
    public interface ILifeCycleReceiver
    {
        void Awake();
        void Start();
        void Update(float deltaTime);
        void OnApplicationPause(bool paused);
    }
}
