/*
 * Empty GameEvent subclass that carries no data; only its type distinguishes it.
 */
using PocketShooter;

namespace PocketShooter
{
  public class UIUnlockedSlotOnGearScreenClickedEvent : GameEvent
  {
  }
}
