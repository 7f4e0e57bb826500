/*
 * Shows a collected item behind a veil until Unveil is called. Unveil hides the veil, shows the
 * item, plays the background animation if one exists and then raises OnUnveil. Setup fills the
 * item slot, veils it again and clears every OnUnveil subscriber, so listeners must subscribe
 * after Setup.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
  public class UIVeiledItem : MonoBehaviour
  {
    public GameObject Veil;
    public Button UnveilButton;
    public UIEndGameCollectedItemSlot VeiledItem;
    public GameObject AnimatedBackground;
    public event Action OnUnveil
    {
      add
      {
        _eventHandler += value;
      }
      remove
      {
        _eventHandler -= value;
      }
    }
    public bool IsVeiled { get; private set; }
    private void OnValidate()
    {
      PSAssert.IsNotNull(Veil, "UIVeiledItem -> Veil unassigned");
      PSAssert.IsNotNull(UnveilButton, "UIVeiledItem -> UnveilButton unassigned");
      PSAssert.IsNotNull(VeiledItem, "UIVeiledItem -> VeiledItem unassigned");
      PSAssert.IsNotNull(AnimatedBackground, "UIVeiledItem -> AnimatedBackground unassigned");
    }
    private Action _eventHandler = delegate { };
    public void Setup(Item item, Color AmountLabelColor, string labelText = "", bool showBackground = false)
    {
      // The amount shown comes from the item itself. The slot is then hidden behind the veil until
      // Unveil.
      VeiledItem.ShowItem(new UIEndGameCollectedItem { Item = item, Amount = item.Amount, LabelText = labelText }, AmountLabelColor, showBackground);
      VeiledItem.gameObject.SetActive(false);
      Veil.gameObject.SetActive(true);
      IsVeiled = true;
      _eventHandler = delegate { };
    }
    public void Unveil()
    {
      // The item is revealed before subscribers are notified, so handlers already see IsVeiled as
      // false.
      DoRevealItem();
      if (_eventHandler != null)
        _eventHandler();
    }
    private void DoRevealItem()
    {
      Veil.gameObject.SetActive(false);
      VeiledItem.gameObject.SetActive(true);
      IsVeiled = false;
      PlayBackgroundAnimation();
    }
    private void PlayBackgroundAnimation()
    {
      var myAnimator = AnimatedBackground.GetComponent<Animation>();
      if (myAnimator != null)
        myAnimator.Play();
    }
    private void Awake()
    {
      // The item starts veiled even before Setup runs.
      Veil.gameObject.SetActive(true);
      VeiledItem.gameObject.SetActive(false);
    }
  }
}
