/*
 * Keeps the target GameObject active only while the bureau missions service reports a nonzero
 * decrypted slot count. The check runs on every scheduler tick and once right away in Awake after
 * the slots are initialized, and the tick is disposed in OnDestroy.
 */
using System;

using JetBrains.Annotations;

using UnityEngine;

namespace PocketShooter
{
  public class UIUpdateVisibilityOnEnabledBureauMissions : MonoBehaviour
  {
    public GameObject GameObject;
    [UsedImplicitly]
    private ICancelable _tick;
    private void OnValidate()
    {
      PSAssert.IsNotNull(GameObject);
    }
    private void Awake()
    {
      IScheduler scheduler = ServiceLocator.Get<IScheduler>();
      _tick = scheduler.ScheduleTick(OnTicked);
      API.Bureau.InitializeSlots();
      OnTicked(scheduler.UtcNow, 0.0f);
    }
    private void OnDestroy()
    {
      _tick.Dispose();
    }
    private void OnTicked(DateTime now, float delta)
    {
      int slotsCount = ServiceLocator.Get<IBureauMissionsService>().DecryptedSlotsCount;
      GameObject.SetActive(slotsCount != 0);
    }
  }

}
