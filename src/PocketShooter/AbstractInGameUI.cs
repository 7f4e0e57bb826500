/*
 * Base class for in-game UI components that are set up from a Player through Initialize.
 */
using UnityEngine;

namespace PocketShooter
{
  public abstract class AbstractInGameUI : MonoBehaviour
  {
    public abstract void Initialize(Player player);
  }
}
