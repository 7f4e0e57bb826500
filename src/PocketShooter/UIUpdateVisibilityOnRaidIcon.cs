/*
 * Each time it is enabled, activates the target GameObject only if the player can afford the first
 * raid's cost. That cost is computed once from the first raid mission per type and then cached for
 * the component's lifetime.
 */
using System.Linq;

using UnityEngine;

namespace PocketShooter
{
  public class UIUpdateVisibilityOnRaidIcon : MonoBehaviour
  {
    public GameObject GameObject;
    private Currency? _firstRaidCosts = null;
    private Currency FirstRaidCosts
    {
      get
      {
        if(!_firstRaidCosts.HasValue)
        {
          var raidMissions = ServiceLocator.Get<IMissionService>().GetOneRaidMissionPerType();
          var firstRaidArea = raidMissions.FirstOrDefault();
          var firstRaidMissionDef = firstRaidArea == null ? null : firstRaidArea.SelectedMission.Value;
          if (firstRaidMissionDef != null)
          {
            _firstRaidCosts = ServiceLocator.Get<IRaidService>().Costs(firstRaidMissionDef);
          }
          else
          {
            // The zero-coin fallback is cached as well, so later enables never retry the lookup.
            PSDebug.LogWarning("Couldn't find first raid costs, defaulting for 0 coins");
            _firstRaidCosts = Currency.FromType(CurrencyType.Coins, 0);
          }
        }

        return _firstRaidCosts.Value;
      }
    }
    private void OnEnable()
    {
      var service = ServiceLocator.Get<PlayerService>();
      GameObject.SetActive(service.CanAfford(FirstRaidCosts));
    }
  }
}
