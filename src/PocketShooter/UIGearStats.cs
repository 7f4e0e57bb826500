/*
 * Shows or hides its whole GameObject and keeps no other state.
 */
using UnityEngine;
using PocketShooter;

namespace PocketShooter
{
  public class UIGearStats : MonoBehaviour
  {
    public void Show()
    {
      gameObject.SetActive(true);
    }

    public void Hide()
    {
      gameObject.SetActive(false);
    }
  }
}
