/*
 * Shows or hides its own GameObject from unlock state. The object is active when UnlockID is none
 * or unlocked, and it is forced inactive once HideAfterID is unlocked. The check runs again on
 * every UnlockUpdating event, which is subscribed in Start and removed in OnDestroy if the service
 * still exists.
 */
using UnityEngine;

namespace PocketShooter
{
  public class UIUnlockGameObject : MonoBehaviour
  {
    public UnlockId UnlockID = UnlockId.none;
    public UnlockId HideAfterID = UnlockId.none;
    public bool SkipAwake;

    protected virtual void Start()
    {
      ServiceLocator.Get<IUnlockService>().UnlockUpdating += UpdateView;
      // With SkipAwake set, the current active state stays as it is until the first unlock update
      // arrives.
      if(!SkipAwake)
      {
        UpdateView();
      }
    }

    protected virtual void OnDestroy()
    {
      IUnlockService service = ServiceLocator.TryGet<IUnlockService>();
      if (service != null)
        service.UnlockUpdating -= UpdateView;
    }

    public void UpdateView()
    {
      IUnlockService unlockManager = ServiceLocator.Get<IUnlockService>();
      if (UnlockID != UnlockId.none)
      {
        bool isUnlocked = unlockManager.IsUnlocked(UnlockID);
        gameObject.SetActive(isUnlocked);
      }
      else
      {
        gameObject.SetActive(true);
      }

      // This check runs after the first one, so HideAfterID wins when both IDs are unlocked.
      if (HideAfterID != UnlockId.none)
      {
        bool isHidden = unlockManager.IsUnlocked(HideAfterID);
        if(isHidden)
        {
          gameObject.SetActive(false);
        }
      }
    }
  }
}
