/*
 * Queues flash notices and shows them one at a time. Each Handle method wraps its display in an
 * action and passes it to Add, which runs it at once only when nothing is showing. A notice ends
 * by calling ShowNext: a text notice after its wait, and the coins notice through its
 * OnNoticeDisappear event, which Awake subscribes to. ShowNext hides the coins notice, then runs
 * the next queued action, or clears _showing when the queue is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
  /// <summary>
  /// The level's flash notices, shown one at a time in the order they come: collected coins in the
  /// coins notice, any other notice (an item picked up, a gear level-up, a tapped enemy) as a line
  /// in the text notice for TEXT_NOTICE_SECONDS.
  /// </summary>
  public class UIFlashNoticeContainer : MonoBehaviour
  {
    public float TEXT_NOTICE_SECONDS = 1.5f;

    public UIIngameCoinsCollected CoinsNotice;
    public Text TextNotice;

    /// <summary>
    /// Each entry must end by calling ShowNext, or the queue stalls with _showing left true.
    /// </summary>
    private readonly Queue<Action> _notices = new Queue<Action>();
    private bool _showing;

    void OnValidate()
    {
      PSAssert.IsNotNull(CoinsNotice);
      PSAssert.IsNotNull(TextNotice);
    }

    void Awake()
    {
      CoinsNotice.OnNoticeDisappear += notice => ShowNext();
      CoinsNotice.gameObject.SetActive(false);
      TextNotice.gameObject.SetActive(false);
    }

    public void HandleEnemyTapped(InputTapEnemyEvent e)
    {
      Unit enemy = e.Enemy.GetComponent<Unit>();
      // Health is rounded up, so 12.2 of 40 shows as 13/40.
      Add(() => StartCoroutine(ShowText(string.Format("{0} {1}/{2}", enemy.ModelDefinition.ItemName(),
        Mathf.CeilToInt(enemy.HealthData.CurrentHealth), Mathf.CeilToInt(enemy.HealthData.MaxHealth)))));
    }

    public void HandleGearLevelUp(SMGear gear)
    {
      Add(() => StartCoroutine(ShowText(string.Format("{0} level {1}", gear.Stats.ItemName(), gear.Level))));
    }

    public void HandleItemCollected(Item item)
    {
      if (item.Id == Currency.ID_COINS)
      {
        Add(() =>
        {
          CoinsNotice.Currency = Currency.Coins(item.Amount);
          CoinsNotice.gameObject.SetActive(true);
          CoinsNotice.Execute();
        });
        return;
      }
      Add(() => StartCoroutine(ShowText(string.Format("+{0} {1}", item.Amount, item.Definition.ItemName()))));
    }

    private void Add(Action notice)
    {
      _notices.Enqueue(notice);
      if (!_showing)
        ShowNext();
    }

    private void ShowNext()
    {
      CoinsNotice.gameObject.SetActive(false);
      // With the queue empty, _showing becomes false, so the next Add shows its notice
      // immediately.
      _showing = _notices.Count > 0;
      if (_showing)
        _notices.Dequeue()();
    }

    private IEnumerator ShowText(string text)
    {
      TextNotice.text = text;
      TextNotice.gameObject.SetActive(true);
      yield return new WaitForSeconds(TEXT_NOTICE_SECONDS);
      TextNotice.gameObject.SetActive(false);
      ShowNext();
    }
  }
}
