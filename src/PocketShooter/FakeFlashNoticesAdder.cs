/*
 * Builds sample weapon, armor, enemy, perk, coin, material and blueprint data and passes each to
 * the sibling UIFlashNoticeContainer, so each kind of notice can be shown on demand. Awake caches
 * the container and loads the definitions first, because every Show method except the coin one
 * reads Definitions.
 */
using UnityEngine;

namespace PocketShooter
{
  [RequireComponent(typeof(UIFlashNoticeContainer))]
  public class FakeFlashNoticesAdder : MonoBehaviour
  {
    private UIFlashNoticeContainer _container;

    void Awake()
    {
      _container = GetComponent<UIFlashNoticeContainer>();
      // Definitions must be loaded here, because the Show methods take the first entry of several
      // definition lists and look up items by ID.
      Definitions.InitializeDefinitions("Assets/Resources/", null, "default", false);
    }

    public void ShowWeaponLevelup()
    {
      var gear = new GearItem(Definitions.ShopWeapons.All[0].ID());

      var weapon = new SMWeapon(gear);

      _container.HandleGearLevelUp(weapon);
    }

    public void ShowArmorLevelup()
    {
      var gear = new GearItem(Definitions.ShopArmors.All[0].ID());

      var armor = new SMArmor(gear);

      _container.HandleGearLevelUp(armor);
    }

    public void ShowEnemyHit()
    {
      var go = new GameObject();
      var unit = go.AddComponent<Unit>();
      // The enemy unit sits on a new, otherwise empty GameObject. The tap event is then built with
      // a zero vector and that object's transform.
      unit.Init(Definitions.EnemiesArmors.All[0], Definitions.EnemyHealth.All[0], Definitions.EnemiesModels.All[0], "Enemy");

      var tapEvent = new InputTapEnemyEvent(Vector2.zero, go.transform);

      _container.HandleEnemyTapped(tapEvent);
    }

    public void ShowPerkPicked()
    {
      var perk = Definitions.Items.Perks.GetByID("smg_dmg_reptile_07");

      _container.HandlePerkCollected(perk);
    }

    public void ShowCoinsPicked()
    {
      _container.HandleCoinsCollected(Currency.Coins(350));
    }

    public void ShowMaterialsPicked()
    {
      var item = new Item("alloy1", 300);
      _container.HandleMaterialCollected(item, null);
    }

    public void ShowBlueprintPicked()
    {
      var item = Definitions.Items.Blueprints.GetByID("submachine2_blueprint");
      _container.HandleBlueprintCollected(item);
    }
  }
}
