/*
 * Connects live game sources to the sibling UIFlashNoticeContainer. Enemy tap events, gear
 * level-ups and picked-up drops are subscribed while this component is enabled and unsubscribed
 * when it is disabled.
 */
using UnityEngine;

namespace PocketShooter
{
  [RequireComponent(typeof(UIFlashNoticeContainer))]
  public class FlashNoticesAdder : MonoBehaviour
  {
    private UIFlashNoticeContainer _container;

    public void Awake()
    {
      _container = GetComponent<UIFlashNoticeContainer>();
    }
    public void OnEnable()
    {
      EventMessenger.AddListener<InputTapEnemyEvent>(_container.HandleEnemyTapped);
      ServiceLocator.Get<IGearService>().GearLevelUp += _container.HandleGearLevelUp;
      GameplaySingletons.Get<DropPackSpawner>().OnDropPickedUp += HandleDropPickedUp;
    }

    public void OnDisable()
    {
      EventMessenger.RemoveListener<InputTapEnemyEvent>(_container.HandleEnemyTapped);
      ServiceLocator.Get<IGearService>().GearLevelUp -= _container.HandleGearLevelUp;
      // The drop spawner is null-checked before unsubscribing, in case it is already gone when
      // this component is disabled. The other two sources are not checked.
      DropPackSpawner dropPackSpawner = GameplaySingletons.Get<DropPackSpawner>();
      if (dropPackSpawner != null)
        dropPackSpawner.OnDropPickedUp -= HandleDropPickedUp;
    }

    private void HandleDropPickedUp(Item item)
    {
      _container.HandleItemCollected(item);
    }
  }
}
