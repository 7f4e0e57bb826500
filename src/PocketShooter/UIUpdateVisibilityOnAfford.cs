/*
 * Each time it is enabled, shows GameObject only if the player can afford Amount of CurrencyType,
 * and hides it otherwise; the check is not repeated while it stays enabled.
 */
using UnityEngine;

namespace PocketShooter
{
	public class UIUpdateVisibilityOnAfford : MonoBehaviour
	{	
		public GameObject GameObject;

		public CurrencyType CurrencyType;

		public int Amount;

		private void OnEnable()
		{
			PlayerService playerService = ServiceLocator.Get<PlayerService>();

			GameObject.SetActive( playerService.CanAfford( Currency.FromType(CurrencyType, Amount) ) );
		}
	}
}
