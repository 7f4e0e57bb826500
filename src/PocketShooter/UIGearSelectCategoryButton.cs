/*
 * Links one category Toggle to an equipment type: turning the Toggle on invokes OnCategorySelected
 * with that type. OnShow asks the gear service whether the player owns that equipment, and the
 * first child Button is shown only when they do not.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PocketShooter;

namespace PocketShooter
{
  [RequireComponent(typeof(Toggle))]
  public class UIGearSelectCategoryButton : MonoBehaviour
  {
    public EquipmentType Equipment;
    public Action<EquipmentType> OnCategorySelected = (a) => { };

    private Toggle _toggle;
    private Button _inactiveButton = null;

    public Toggle Toggle
    {
      get { return _toggle; }
    }

    void OnValidate()
    {
      // Runs in the editor, so a button left at None is flagged when it is set up.
      PSAssert.Validate(Equipment != EquipmentType.None, "invalid equipment type set");
    }

    void Awake()
    {
      // Inactive children are included, so a hidden button is still found; the first one in
      // hierarchy order is used.
      var buttons = GetComponentsInChildren<Button>(true);
      if(buttons.Length > 0)
      {
        _inactiveButton = buttons[0];
      }

      _toggle = GetComponent<Toggle>();
      Toggle.onValueChanged.AddListener(HandleToggleValueChanged);
    }

    void HandleToggleValueChanged(bool isOn)
    {
      // Only the switch to on is reported; turning the Toggle off is ignored.
      if(isOn)
      {
        OnCategorySelected(Equipment);
      }
    }

    public void OnShow()
    {
      var owned = ServiceLocator.Get<IGearService>().OwnsEquipment(Equipment);

      PSDebug.Log("Owns equipment: {0}: {1}", Equipment, owned);
      if(_inactiveButton != null)
      {
        _inactiveButton.gameObject.SetActive(!owned);
      }
    }
  }
}
