/*
 * Sizes an XP bar by setting its right offset to value/compareValue of the reference bar's width,
 * so 250 of 1000 gives a quarter of the width. OnValidate checks both references in the editor.
 */
using UnityEngine;
using PocketShooter;

namespace PocketShooter
{
  public class UIGearXpProgressBar : MonoBehaviour
  {
    public RectTransform _referenceBar;
    public RectTransform _progressBar;

    public void OnValidate()
    {
      PSAssert.IsNotNull(_referenceBar);
      PSAssert.IsNotNull(_progressBar);
    }

    public void SetProgress(float value, float compareValue)
    {
      var currentPercentage = value / compareValue;

      SetMaxOffset(_progressBar, _referenceBar.rect.width * currentPercentage, _progressBar.offsetMax.y);
    }

    private static void SetMaxOffset(RectTransform rectTrans, float maxX, float maxY)
    {
      var offset = rectTrans.offsetMax;
      offset.x = maxX;
      offset.y = maxY;
      rectTrans.offsetMax = offset;
    }
  }
}
