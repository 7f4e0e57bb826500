/*
 * Keeps a quantity marker showing how many perk packs the player owns. Awake subscribes to the
 * perk pack service's bought and opened events so counts update even while disabled, OnEnable
 * refreshes from the owned count, and OnDestroy unsubscribes.
 */
using UnityEngine;

namespace PocketShooter {
public class UIAvailableUnopenedPerkPack : MonoBehaviour {
	public UIQuantityMarker Marker {
		// Lazily caches the first UIQuantityMarker found in this object or its children; indexing
		// throws when none exists.
		get { return _marker ?? (_marker = gameObject.GetComponentsInChildren<UIQuantityMarker>()[0]); }
	}
	UIQuantityMarker _marker;

	void Awake() {
		var perkPackService = ServiceLocator.Get<IPerkPackService>();
		perkPackService.PerkPackBought += OnPerkPackCountChanged;
		perkPackService.PerkPackOpened += OnPerkPackCountChanged;
	}

	void OnEnable() {
		Marker.Setup(ServiceLocator.Get<IPerkPackService>().PerkPacksOwned);
	}

	void OnDestroy() {
        ServiceLocator.Get<IPerkPackService>().PerkPackBought -= OnPerkPackCountChanged;
        ServiceLocator.Get<IPerkPackService>().PerkPackOpened -= OnPerkPackCountChanged;
	}

	void OnPerkPackCountChanged(int currentNumber) {
        Marker.Setup(currentNumber);
	}
}
}
