/*
 * A base service that adds empty, overridable Start and OnApplicationPause hooks to
 * DisposableObject.
 */
namespace PocketShooter
{
    public abstract class AbstractService : DisposableObject, IService
    {
        protected AbstractService()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void OnApplicationPause(bool pause)
        {
        }
    }
}
