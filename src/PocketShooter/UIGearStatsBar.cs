/*
 * Draws a stat as a bar sized to a fraction of the reference bar's width, plus an overlay spanning
 * the gap to a second value, green when larger and red otherwise. SetProgress stores the fraction
 * that SetCompareValue measures from, so it has to be called first; ResetCompare zeroes that
 * fraction and hides the overlay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PocketShooter;

namespace PocketShooter
{
  public class UIGearStatsBar : MonoBehaviour
  {
    public RectTransform _referenceBar;
    public RectTransform _progressBar;
    public RectTransform _compare;
    public Text _label;

    private float _currentPercentage = 0;

    static readonly Color COLOR_BETTER = new Color(0.1f, 0.85f, 0.24f, 0.5f);
    static readonly Color COLOR_WORSE = new Color(0.85f, 0.01f, 0.01f, 0.6f);

    public void OnValidate()
    {
      PSAssert.IsNotNull(_referenceBar);
      PSAssert.IsNotNull(_progressBar);
      PSAssert.IsNotNull(_compare);
      PSAssert.IsNotNull(_label);
    }

    void Awake()
    {
      _compare.gameObject.SetActive(false);
    }

    public void SetProgress(float value, float compareValue)
    {
      // For example, 30 of 50 gives 0.6, and the bar's right offset becomes 0.6 × the reference
      // width.
      _currentPercentage = value / compareValue;

      SetMaxOffset(_progressBar, _referenceBar.rect.width * _currentPercentage, _progressBar.offsetMax.y);
      _label.text = Convert.ToString(value);
    }

    public void SetCompareValue(float value, float compareValue)
    {
      float compareValuePercentage = value / compareValue;

      _compare.gameObject.SetActive(true);
      // The label switches to the compared value.
      _label.text = Convert.ToString(value);

      Vector2 pivot = _compare.pivot;

      // Pivot 0 lets the overlay grow right from its anchor, and pivot 1 lets it grow left.
      pivot.x = compareValuePercentage > _currentPercentage ? 0.0f : 1.0f;
      _compare.pivot = pivot;

      // Both x anchors sit at the current fraction, so the overlay starts where the progress bar
      // ends.
      SetAnchorXPosition(_compare, _currentPercentage);

      // With the current fraction at 0.6, 45/50 = 0.9 gives a green 0.3 width to the right, and
      // 20/50 = 0.4 gives a red 0.2 width to the left; equal values give a zero-width red overlay.
      float widthPercent = Mathf.Abs(compareValuePercentage - _currentPercentage);
      if (compareValuePercentage > _currentPercentage)
      {
        SetMinOffset(_compare, 0.0f, _compare.offsetMin.y);
        SetMaxOffset(_compare, _referenceBar.rect.width * widthPercent, _compare.offsetMax.y);
        _compare.gameObject.GetComponent<Image>().color = COLOR_BETTER;
      }
      else
      {
        SetMaxOffset(_compare, 0.0f, _compare.offsetMax.y);
        SetMinOffset(_compare, -_referenceBar.rect.width * widthPercent, _compare.offsetMin.y);
        _compare.gameObject.GetComponent<Image>().color = COLOR_WORSE;
      }
    }

    private static void SetMinOffset(RectTransform rectTrans, float minX, float minY)
    {
      var offset = rectTrans.offsetMin;
      offset.x = minX;
      offset.y = minY;
      rectTrans.offsetMin = offset;
    }

    private static void SetMaxOffset(RectTransform rectTrans, float maxX, float maxY)
    {
      var offset = rectTrans.offsetMax;
      offset.x = maxX;
      offset.y = maxY;
      rectTrans.offsetMax = offset;
    }

    private static void SetAnchorXPosition(RectTransform rectTrans, float relativePosition)
    {
      var anchor = rectTrans.anchorMin;
      anchor.x = relativePosition;
      rectTrans.anchorMin = anchor;

      anchor = rectTrans.anchorMax;
      anchor.x = relativePosition;
      rectTrans.anchorMax = anchor;
    }

    public void ResetCompare()
    {
      // After this, a compare without a new SetProgress is measured from the start of the bar.
      _currentPercentage = 0.0f;
      _compare.gameObject.SetActive(false);
    }
  }
}
