/*
 * Drives an in-game debug panel. On Awake it fills the Info text with the selected mission and
 * device details and syncs the music and sound toggles to the current audio state. Its public
 * handlers, wired from UI events, change player, rendering, audio, AI and time-scale settings, and
 * several of them hide the panel afterwards through UICanvasController. Any time scale set here is
 * reset to 1 when the panel is destroyed. The tournament handlers shift the current match's start
 * time so the run ends just ahead of or behind the opponent, then end the level.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

using JetBrains.Annotations;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
  public class UIIngameCheat : MonoBehaviour
  {
    public Text Info;

    /// <summary>
    /// Found once in Awake and may be null, which ShowDebugLog checks.
    /// </summary>
    private Reporter _reporter;
    public Toggle BGMToggle;
    public Toggle SFXToggle;

    private void OnValidate()
    {
      PSAssert.IsNotNull(Info);
      PSAssert.IsNotNull(BGMToggle);
      PSAssert.IsNotNull(SFXToggle);
    }

    private void Awake()
    {
      _reporter = FindObjectOfType<Reporter>();

      // Info is filled only once, so values that change later, such as the quality level, are not
      // refreshed while the panel stays alive.
      Info.text = GetMissionInfo() + "\n\n" + GetSystemInfo();
      BGMToggle.isOn = Audio.IsMusicEnabled();
      SFXToggle.isOn = Audio.AreSFXEnabled();
    }

    private static string GetMissionInfo()
    {
      var missionDef = ServiceLocator.Get<IMissionService>().GetSelectedMission();
      var sb = new StringBuilder();
      sb.AppendFormat("mission: {0}", missionDef.ID());
      // The level name loses only a leading "production_" prefix and is followed by atlas,
      // lightmap and mood. For level "production_city" the text starts with " // city-".
      sb.AppendFormat(" // {0}-{1}-{2}-{3}", Regex.Replace(missionDef.level, "^production_", string.Empty), missionDef.Atlas, missionDef.Lightmap, missionDef.Mood);

      // Difficulty and enemy level are appended only for bureau missions.
      if (missionDef.IsBureauMission)
      {
        DifficultyModifier difficulty = ServiceLocator.Get<IMissionPlayService>().MissionPlayModel.Difficulty;
        sb.AppendFormat(" // diff: {0}, enm lvl: {1}", difficulty, missionDef.EnemyLevel);
      }
      return sb.ToString();

    }

    private static string GetSystemInfo()
    {
      // The order must match placeholders {0} to {13} in the format string below. Entry 2 is an
      // empty string, so the uid field prints nothing.
      var args = new object[]
      {
        SystemInfo.deviceModel,
        SystemInfo.deviceName,
        string.Empty,
        SystemInfo.operatingSystem,
        SystemInfo.systemMemorySize,
        SystemInfo.processorCount,
        SystemInfo.processorType,
        SystemInfo.graphicsDeviceID.ToString(),
        SystemInfo.graphicsDeviceName,
        SystemInfo.graphicsDeviceVendor,
        SystemInfo.graphicsDeviceVendorID.ToString(),
        SystemInfo.graphicsDeviceVersion,
        SystemInfo.graphicsMemorySize,
        SystemInfo.graphicsShaderLevel.ToString(),
      };
      var sb = new StringBuilder();
      sb.AppendFormat("device model: {0}, name: {1}, uid: {2}\nos: {3}, mem: {4}, proc: {5} / {6}\ngfx: {7}, {8}, {9}, {10}, {11}\ngfx cap: {12}, {13}\n", args);
      sb.AppendFormat("\nenv: {0}\nversion: {1}\nunity version: {2}\nsys lang: {3}\nqual lvl: {4}",
        Config.Enviroment,
        Config.Version,
        Application.unityVersion,
        Application.systemLanguage,
        QualitySettings.GetQualityLevel());
      return sb.ToString();
    }

    private void OnDestroy()
    {
      // Restores normal speed so that a slowed time scale does not outlive the panel.
      Time.timeScale = 1f;
    }

    [UsedImplicitly]
    public void ShowDebugLog()
    {
      if (_reporter != null)
        _reporter.RequestOpen();
      UICanvasController.HideElement(UIElement.IngameCheat);
    }

    [UsedImplicitly]
    public void PowerupWeapon()
    {
      Player player = GameplaySingletons.Get<FriendlyUnitTracker>().Player;
      if (player != null)
      {
        Weapon weapon = player.GetComponent<Weapon>();
        // The cast throws if the weapon's definition is not a ShopWeaponDefinition. OverrideValues
        // is then called on that definition with 9999 and 1000.
        ShopWeaponDefinition def = (ShopWeaponDefinition)weapon.Definition;
        def.OverrideValues(9999f, 1000f);
      }
    }

    [UsedImplicitly]
    public void OnTogglePlayerInvulnerable(bool val)
    {
      Player player = GameplaySingletons.Get<FriendlyUnitTracker>().Player;
      if (player != null)
        player.Invulnerable = val;
    }

    [UsedImplicitly]
    public void OnToggleDebugVFX(bool val)
    {
      Global.DebugVFX = val;
    }

    [UsedImplicitly]
    public void OnToggleDebugBullets(bool val)
    {
      Global.DebugBullets = val;
    }

    [UsedImplicitly]
    public void OnToggleDebugHitVFX(bool val)
    {
      Global.DebugHitVFX = val;
    }

    [UsedImplicitly]
    public void OnToggleDebugHitTextVFX(bool val)
    {
      Global.DebugHitTextVFX = val;
    }

    [UsedImplicitly]
    public void OnToggleDebugBulletsVFX(bool val)
    {
      Global.DebugBulletsVFX = val;
    }

    [UsedImplicitly]
    public void OnToggleDebugBulletsFlash(bool val)
    {
      Global.DebugBulletsFlash = val;
    }

    [UsedImplicitly]
    public void OnToggleOverdrawVisualization(bool val)
    {
      RenderUtil.SetOverdrawVisualizer(val);
    }

    public void OnToggleProcessAI(bool val)
    {
      Global.ProcessAI = val;
    }

    [UsedImplicitly]
    public void OnToggleSFX(bool val)
    {
      Audio.ToggleSFX(val);
    }

    [UsedImplicitly]
    public void OnToggleBGM(bool val)
    {
      Audio.ToggleMusic(val);
    }

    [UsedImplicitly]
    public void OnTimeScaleChanged(float val)
    {
      // Out-of-range values are reported and then clamped to the range 0.1 to 1. For example, 0.05
      // becomes 0.1 and 1.5 becomes 1.
      PSAssert.Validate(val <= 1f && val >= 0.1f, "incorrect value range " + val);
      Time.timeScale = Mathf.Max(Mathf.Min(val, 1.0f), 0.1f);
    }

    [UsedImplicitly]
    public void OnTryMoveToLevelExit()
    {
      // The move is allowed only once the objectives are complete. Otherwise a log line is written
      // and the panel stays open.
      if (MonoSingleton<ObjectivesHandler>.Instance.IsCompleted)
      {
        MoveToLevelExit();
        UICanvasController.HideElement(UIElement.IngameCheat);
      }
      else
      {
        PSDebug.Log("complete objectives before");
      }
    }

    private static void MoveToLevelExit()
    {
      Player player = GameplaySingletons.Get<FriendlyUnitTracker>().Player;
      PSAssert.Validate(player != null, "no player found");
      ExitPoint exitPoint = GameObjectHelper.FindObjectOfType<ExitPoint>();
      if (exitPoint != null)
      {
        // Sets the player's state to move toward the exit waypoint's transform. If no ExitPoint is
        // found, the player's state does not change.
        player.CurrentState = new PlayerMoveState(exitPoint.Waypoint.transform);
      }
    }

    [UsedImplicitly]
    public void OnDie()
    {
      Player player = GameplaySingletons.Get<FriendlyUnitTracker>().Player;
      if (player != null)
        player.HealthData.Die(ShotInfo.GetDefault());
      UICanvasController.HideElement(UIElement.IngameCheat);
    }

    [UsedImplicitly]
    public void OnForceCleanup()
    {
      // Stats are printed before resources are freed.
      PerformanceUtil.PrintMemoryStats();
      PerformanceUtil.PrintUnityStats();
      PerformanceUtil.FreeResources();
    }

    public void OnDisableUI()
    {
      UICanvasController.HideElement(UIElement.Ingame);
      UICanvasController.HideElement(UIElement.IngameCheat);
    }

    public void SwapToSimpleVisuals()
    {
      RenderUtil.SwapToSimpleVisuals();
    }

    [UsedImplicitly]
    public void OnWinTournament()
    {
      FinishTournamentRound(-2);
    }

    [UsedImplicitly]
    public void OnLoseTournament()
    {
      FinishTournamentRound(2);
    }

    /// <summary>
    /// deltaSecs sets how the run's elapsed time compares with the opponent's: -2 makes it two
    /// seconds shorter (the win case) and 2 makes it two seconds longer (the loss case).
    /// </summary>
    private static void FinishTournamentRound(int deltaSecs)
    {
      IScheduler scheduler = ServiceLocator.Get<IScheduler>();
      TournamentService service = ServiceLocator.Get<TournamentService>();
      SMMatch currentMatch = service.CurrentMatch;
      TimeSpan opponentTime = currentMatch.OpponentTime;
      // Backdates the start so that elapsed time equals opponent time plus deltaSecs. With an
      // opponent time of 60 s and deltaSecs of -2, the start becomes now minus 58 s, so the run
      // measures 58 s.
      currentMatch.StartTime = scheduler.UtcNow - (opponentTime + TimeSpan.FromSeconds(deltaSecs));
      // The end-of-level event is dispatched before the end-game screen is shown for the selected
      // mission.
      EventMessenger.Dispatch(new PlayerReachedEndOfLevelEvent());
      ScreenManager.ShowEndGame(ServiceLocator.Get<IMissionService>().GetSelectedMission());
    }
  }
}
