/*
 * Lays out the child wheel items on the upper arc of a circle whose centre sits RADIUS below the
 * carousel, all turned by one shared angle in degrees. ShowInventoryCategory loads one category's
 * gear from the gear service, fills the children in order and snaps the equipped item to the top
 * without animation. Drags change the shared angle directly. Ending a drag, or tapping an item,
 * snaps the nearest or tapped item to the top over at most ten fixed-update steps. Every snap
 * raises Selected with false, and OnConfirm raises it with true for the item that is currently
 * selected.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using PocketShooter;

namespace PocketShooter
{
  public class UIGearCarousel : MonoBehaviour
  {
    public EquipmentType CurrentEquipmentType { get; private set; }
    public UIGearWheelItem SelectedItem { get; private set; }

    /// <summary>
    /// Starts with an empty handler, so raising it with no subscribers needs no null check.
    /// </summary>
    public event Action<SMGear, bool> Selected = (a, b) => {};

    /// <summary>
    /// Also places CENTRE, so the top of the circle falls on the carousel's local origin: at angle
    /// 0, x = 0 and y = -1100 + 1100 = 0.
    /// </summary>
    private const float RADIUS = 1100;
    private const string SFX_SCROLL = "sfx_ui_button_pos_1";
    private List<UIGearWheelItem> _children;
    /// <summary>
    /// Wheel rotation in degrees, added to each child's own offset in GetPositionInCircle.
    /// </summary>
    private float _angle = 0;
    private List<SMGear> _items;
    private SMGear _currentEquipped = null;

    readonly Vector3 HIGHLIGHT = new Vector3(1, 1, 1);
    readonly Vector3 CENTRE = new Vector3(0, -RADIUS, 0);

    void Awake()
    {
      _children = GetComponentsInChildren<UIGearWheelItem>().ToList();
    }

    void OnEnable()
    {
      // With nothing equipped remembered, only the layout is refreshed; otherwise the category is
      // reloaded around the remembered item, which OnDisable clears.
      if(_currentEquipped == null)
      {
        UpdateWheel();
      }
      else
      {
        ShowInventoryCategory(CurrentEquipmentType, _currentEquipped);
      }
    }

    void OnDisable()
    {
      Audio.StopSFX(SFX_SCROLL);
      _currentEquipped = null;
    }

    public void ShowInventoryCategory(EquipmentType type, SMGear currentEquiped)
    {
      // Starting from an unrotated layout lets SnapWheel measure the equipped item's angle from
      // zero.
      _angle = 0;
      CurrentEquipmentType = type;
      _currentEquipped = currentEquiped;

      var gearService = ServiceLocator.Get<IGearService>();

      switch(type)
      {
        case EquipmentType.Primary:
          _items = gearService.GetPrimaries().OfType<SMGear>().ToList();
          break;
        case EquipmentType.Secondary:
          _items = gearService.GetSecondaries().OfType<SMGear>().ToList();
          break;
        case EquipmentType.Armor:
          _items = gearService.GetArmors().OfType<SMGear>().ToList();
          break;
        case EquipmentType.Boost:
          _items = gearService.GetBoosts().OfType<SMGear>().ToList();
          break;
        default:
          // Any type other than these four, such as None, throws.
          throw new ArgumentException(type.ToString());
      }

      PSAssert.Validate(_items != null, "invalid item list");

      if(type == EquipmentType.Primary || type == EquipmentType.Secondary)
      {
        // Sorts weapons by ascending gear score; the cast expects weapon definitions here.
        _items = _items.OrderBy(item => (item._gearItem.Definition as ShopWeaponDefinition).GearScore).ToList();
      }

      // Surplus items are dropped from the front, so sorted weapons lose their lowest scores: 12
      // items and 10 children remove the first 2.
      var removeTotal = Mathf.Max(0, _items.Count - _children.Count);
      if(removeTotal > 0)
      {
        _items.RemoveRange(0, removeTotal);
      }

      int i = 0;
      // Falls back to the first child when no shown gear matches the equipped ID.
      UIGearWheelItem currentItem = _children[0];
      foreach(var child in _children)
      {
        if(i < _items.Count())
        {
          child.Gear = _items.ElementAt(i);
          child.gameObject.SetActive(true);
          if(child.Gear.ID == _currentEquipped.Stats.ID())
          {
            currentItem = child;
          }
        }
        else
        {
          child.gameObject.SetActive(false);
        }
        i++;
      }

      // The children must be laid out before SnapWheel reads the chosen child's position.
      UpdateWheel();

      SnapWheel(currentItem, false);

      // On an inactive carousel this activation runs OnEnable, which calls this method once more
      // with the same type and equipped gear.
      gameObject.SetActive(true);
    }

    void UpdateWheel()
    {
      for(int i = 0; i < _children.Count; i++)
      {
        var rectTransform = _children[i].gameObject.transform as RectTransform;
        // Child i sits i × 0.03 of a full turn (10.8°) past the wheel angle; at angle 0, child 3
        // is at 32.4°, x ≈ 1100 × sin 32.4° ≈ 589.
        rectTransform.localPosition = GetPositionInCircle(i * 0.03f, CENTRE, RADIUS);
        // The selected item keeps its highlight scale; every other item is reset.
        if(_children[i] != SelectedItem)
        {
          rectTransform.localScale = Vector3.one;
        }

        // Keeps items upright wherever they sit on the arc.
        rectTransform.rotation = Quaternion.identity;
      }
    }

    /// <summary>
    /// Finds the closesd item will return the item closes to the center of the wheel
    /// </summary>
    /// <returns>The closesd item.</returns>
    UIGearWheelItem FindClosesdItem()
    {
      var closestItem = _children[0];

      for(int i = 1; i < _children.Count; ++i)
      {
        var rectTransform = _children[i].gameObject.transform as RectTransform;
        // Inactive children are skipped, and nearness is judged by |x| alone because the top of
        // the circle has x = 0.
        if(_children[i].gameObject.activeSelf)
        {
          Vector3 pos = rectTransform.localPosition;
          if(Mathf.Abs(pos.x) < Mathf.Abs(closestItem.transform.localPosition.x))
          {
            closestItem = _children[i];
          }
        }
      }

      return closestItem;
    }

    void SnapWheel(UIGearWheelItem itemToSnapTo, bool animated = true)
    {
      SelectedItem = itemToSnapTo;

      var upPos = new Vector3(0, RADIUS, 0);
      // upPos plus the local position is the vector from CENTRE to the item, so this is the item's
      // unsigned angle from the top.
      var angle = Vector3.Angle(upPos, upPos + SelectedItem.transform.localPosition);
      // The x sign supplies the direction: child 3 at +32.4° with angle 0 gives −32.4, which
      // brings it back to the top.
      float finalAngle = SelectedItem.transform.localPosition.x < 0 ? _angle + angle : _angle - angle;

      // Fires on every snap, including the silent one from ShowInventoryCategory.
      Selected(SelectedItem.Gear, false);
      // A snap still turning the wheel stops, so only this one adds its steps to the angle.
      StopAllCoroutines();
      if(animated)
      {
        StartCoroutine(Fade(finalAngle));
      }
      else
      {
        _angle = finalAngle;
        UpdateWheel();
      }
      // Set after layout, and UpdateWheel spares SelectedItem, so the highlight survives each Fade
      // step.
      SelectedItem.transform.localScale = HIGHLIGHT;
    }

    IEnumerator Fade(float to)
    {
      // The gap is split into 10 equal steps, one per fixed update; turning from 0 to −32.4 moves
      // −3.24° a step.
      var count = 10;
      var diff = to - _angle;
      var steps = diff / count;
      // The count limit ends the loop even if float rounding keeps _angle from ever matching to.
      while(!MathUtil.AlmostEqual(_angle, to) && count > 0)
      {
        _angle += steps;
        UpdateWheel();
        count--;
        yield return new WaitForFixedUpdate();
      }
    }

    private void OnDrag(DragGesture gesture)
    {
      // Releasing a drag settles the wheel on whichever item is nearest the top.
      if(gesture.Phase == ContinuousGesturePhase.Ended)
      {
        var closestItem = FindClosesdItem();
        SnapWheel(closestItem);

        Audio.StopSFX(SFX_SCROLL);

        return;
      }

      // Drags with no selected object neither turn the wheel nor play sound.
      if(gesture.Selection != null)
      {
        if(!AudioController.IsPlaying(SFX_SCROLL))
        {
          Audio.PlaySFX(SFX_SCROLL, 1f, null);
        }

        // Each unit of horizontal movement turns the wheel 0.05°; a 200-unit drag to the right
        // adds 10° and moves items toward +x.
        _angle += gesture.DeltaMove.x * 0.05f;
        UpdateWheel();
      }
    }

    private Vector3 GetPositionInCircle(float v, Vector3 center, float radius)
    {
      // v is a fraction of a full turn; sin for x and cos for y put 0° at the top, with positive
      // angles going toward +x.
      float ang = (_angle + v * 360f) * Mathf.Deg2Rad;
      Vector3 pos;
      pos.x = center.x + radius * Mathf.Sin(ang);
      pos.y = center.y + radius * Mathf.Cos(ang);
      pos.z = center.z;
      return pos;
    }

    private void OnTap(Gesture gesture)
    {
      if(gesture.Selection != null)
      {
        // Only objects that carry a UIGearWheelItem themselves respond to a tap.
        var tappedChild = gesture.Selection.GetComponent(typeof(UIGearWheelItem)) as UIGearWheelItem;

        if(tappedChild != null)
        {
          Audio.StopSFX(SFX_SCROLL);
          SnapWheel(tappedChild);
        }
      }
    }

    public void OnConfirm()
    {
      // Confirmation uses the item chosen by the most recent snap.
      Selected(SelectedItem.Gear, true);
    }
  }
}
