/*
 * On button click, shows a tooltip that tells how to unlock the feature tied to the linked
 * UIUnlockGameObject's HideAfterID: either a mission to complete or a player level to reach. Awake
 * caches the rect and the button and fills or hides the optional label. The click listener is
 * attached only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
  [RequireComponent(typeof(Button))]
  public class UIUnlockShowTeaserTooltip : MonoBehaviour
  {
    public UIUnlockGameObject UnlockGameobject;
    public Text Label;
    public string LocalizationID;
    public UITooltipSize UITooltipSize = UITooltipSize.Small;
    public UITooltipOffset UITooltipOffset = UITooltipOffset.Up;
    private RectTransform _rect;
    private Button _button;
    private void OnValidate ()
    {
      PSAssert.IsNotNull (UnlockGameobject, "UnlockGameobject should not be null");
    }

    private void Awake ()
    {
      _rect = GetComponent<RectTransform> ();
      _button = GetComponent<Button> ();

      if (Label != null)
      {
        if (string.IsNullOrEmpty (LocalizationID))
        {
          Label.gameObject.SetActive (false);
        }
        else
        {
          // The ID string itself is assigned as the label text.
          Label.text = LocalizationID;
        }
      }
    }

    private void OnEnable ()
    {
      _button.onClick.AddListener (OnClick);
    }

    private void OnDisable ()
    {
      _button.onClick.RemoveListener (OnClick);
    }

    private void OnClick ()
    {
      var unlockDefinition = Definitions.Unlocks.GetByID (UnlockGameobject.HideAfterID.ToString ());
      // A non-empty MissionFinished means the unlock comes from a mission. Otherwise the message
      // uses PlayerLevel, for example "Reach player level 5 to unlock this."
      var isUnlockedViaMission = unlockDefinition.MissionFinished != null && unlockDefinition.MissionFinished != string.Empty;

      var missionDefinition = isUnlockedViaMission ? Definitions.Missions.GetByID (unlockDefinition.MissionFinished) : null;
      // Both lookups are skipped for a level-based unlock, which leaves the mission and area null;
      // the message then does not use them.
      var areaDefinition = isUnlockedViaMission ? Definitions.Areas.Get (missionDefinition.continent, missionDefinition.area) : null;
            
      var message = isUnlockedViaMission ? string.Format ("Complete \n{0} - {1}\n to unlock this.", areaDefinition.locale_title, missionDefinition.temp_head) : string.Format ("Reach player level {0} to unlock this.", unlockDefinition.PlayerLevel);
      UITooltipDispatcher.ShowTooltip (message, _rect, UITooltipSize, UITooltipOffset, 70);
      
    }
  }
}
