/*
 * Wraps a singleton audio toolkit controller so the rest of the game plays music and sound effects
 * through one static API. InitAudio must run first: it loads the controller prefab from Resources,
 * activates the singleton, stops all audio and leaves both music and effects switched off.
 * PlayMusic records every request in _requestedMusic, even while music is disabled, and
 * DoPlayMusic records the track it starts in _currentlyPlayingMusic. ToggleMusic compares these
 * two fields to decide whether turning music on starts the requested track again or only unpauses
 * the current one. PlaySFX checks SFXEnabled on each call and reports the clip length of what it
 * started.
 */
#define FADEIN_MUSIC_WHEN_CAMERA_MOVES_AWAY

using System.Linq;
using UnityEngine;

namespace PocketShooter {
	public static class Audio {

		#region class methods
		/// <summary>
		/// False after InitAudio. Only ToggleMusic sets it, so a change here also pauses or resumes
		/// the playing track.
		/// </summary>
		public static bool BGMEnabled	{ get; private set; }
		public static bool SFXEnabled	{ get; private set; }


		/// <summary>
		/// Only tournament_enabled has a sound; every other unlock id plays nothing.
		/// </summary>
		public static void PlaySFXForCelebration(UnlockId unlockID)
		{
			if  (unlockID == UnlockId.tournament_enabled)
			{
				PlaySFX(SFX_UI_CELEBRATE_TOURNAMENT);
			}
		}


		#endregion

		#region SFX Names
		// SFX
		public const string SFX_PLR_SPAWN						= "sfx_plr_spawn_2";
		public const string SFX_PLR_DAMAGE_SHIELD				= "sfx_plr_hit_activeshield_3";
		public const string SFX_PLR_DAMAGE_NOSHIELD				= "sfx_plr_hit_noshield_1";
		public const string SFX_PLR_COLLECT_GOLD				= "sfx_plr_collect_gold_2";
		public const string SFX_PLR_COLLECT_PERK				= "sfx_plr_collect_perk_1";
		public const string SFX_PLR_COLLECT_ENERGY				= "sfx_ui_fusion_process_3";
		public const string SFX_ENM_SPAWN						= "sfx_enm_general_spawn";
		public const string SFX_ENM_MELEE						= "sfx_enm_melee";
		public const string SFX_ENM_SHIELD_ACTIVE				= "sfx_enm_shield_active";
		public const string SFX_ENM_SHIELD_DEPLETED				= "sfx_enm_shield_depleted";
		public const string SFX_ROCKET_HIT						= "sfx_enm_rl_hit_1";
		public const string SFX_GRENADE_HIT						= "sfx_plr_gl_hit_2";
		public const string SFX_SMG_HIT_ENV						= "sfx_plr_smg_hit_env_1";
		public const string SFX_EXIT_REACHED					= "sfx_ig_exit_beam_whole_2";
		public const string SFX_EXIT_AMBIENT					= "sfx_ig_exit_beam_loop_2";

		public const string SFX_ENDGAME_MISSION_SUCCESS			= "sfx_ui_mission_succesful_1";

		public const string SFX_UI_ENDGAME_SHOW					= "sfx_ui_accomplished_1";
		public const string SFX_UI_ENDGAME_GEAR					= "sfx_ui_endoflevel_xp_primary_1";

		/// <summary>
		/// Both promotion ids name the same clip, so a division and a league promotion sound alike
		/// until one string is changed.
		/// </summary>
		public const string SFX_ENDGAME_PROMOTION_DIVISION		= "sfx_plr_levelup_8";
		public const string SFX_ENDGAME_PROMOTION_LEAGUE		= "sfx_plr_levelup_8";
		public const string SFX_ENDGAME_DEMOTION				= "sfx_plr_cooldown_1";
		public const string SFX_ENDGAME_MATCH_WON				= "sfx_ui_mission_succesful_1";
		public const string SFX_ENDGAME_MATCH_LOST				= "sfx_ig_exit_beam_whole_2";
		public const string SFX_ENDGAME_CHEST_APPEARS			= "sfx_plr_spawn_3";
		public const string SFX_ENDGAME_CHEST_OPENS				= "sfx_enm_miniboss_spawn_2";
		public const string SFX_ENDGAME_LOOT_UNVEILED			= "sfx_plr_spawn_1";
		public const string SFX_ENDGAME_LOOT_CLAIMED			= "sfx_plr_collect_gold_2";
		/// <summary>
		/// Shares its clip with SFX_UI_EQUIP_GEAR below.
		/// </summary>
		public const string SFX_UI_START_MATCH					= "sfx_ui_equip_gear";
		
		public const string SFX_UI_POSITIVE						= "sfx_ui_button_pos_7";
		public const string SFX_UI_NEGATIVE						= "sfx_ui_button_pos_2";
		public const string SFX_UI_NEUTRAL						= "sfx_ui_button_neutral";
		public const string SFX_UI_WRONG						= "sfx_ui_button_neg_1";
		public const string SFX_UI_CELEBRATE_TOURNAMENT			= "sfx_ui_mission_succesful_1";
		public const string SFX_UI_PERK_DRAG					= "sfx_ui_loading_bar_start_1";
		public const string SFX_UI_PERK_DROP_INSTALL			= "sfx_ui_slot_perk_4";
		public const string SFX_UI_PERK_DROP_FUSION				= "sfx_ui_slot_perk_1";
		public const string SFX_UI_PERK_DROP_CANCEL				= "sfx_ui_slot_perk_5";
		public const string SFX_UI_PERK_FUSE					= "sfx_ui_button_fuse_1";
		public const string SFX_UI_SWAP_WEAPON					= "sfx_ui_button_pos_1";
		public const string SFX_UI_EQUIP_GEAR					= "sfx_ui_equip_gear";
		public const string SFX_BGM_MENU						= "sfx_bgm_menu";
		public const string SFX_MULTI_KILL						= "sfx_ig_multi_kill";

        public const string SFX_TT_CHEST_COMPLETE               = "sfx_chest_complete";
        public const string SFX_TT_CHEST_OPENING                = "sfx_chest_opening"; 
        public const string SFX_TT_CHEST_SCREEN                 = "sfx_chest_screen";
        public const string SFX_TT_CHEST_VICTORY                = "sfx_chest_victory";
        public const string SFX_TT_CLAIM_REWARD                 = "sfx_claim_reward";
        public const string SFX_TT_DEFEAT_ANIMATION             = "sfx_defeat_animation"; 
        public const string SFX_TT_DEMOTION_DIVISION01          = "sfx_demotion_division01"; 
        public const string SFX_TT_DEMOTION_DIVISION02          = "sfx_demotion_division02";
        public const string SFX_TT_DEMOTION_LEAGUE              = "sfx_demotion_league";
        public const string SFX_TT_PROMOTION_DIVISION           = "sfx_promotion_division";
        public const string SFX_TT_PROMOTION_LEAGUE01           = "sfx_promotion_league01";
        public const string SFX_TT_PROMOTION_LEAGUE02           = "sfx_promotion_league02"; 
        public const string SFX_TT_REVEAL_ITEM                  = "sfx_reveal_item";
        public const string SFX_TT_START_MATCH_BUTTON_01        = "sfx_start_match_button_01";
        public const string SFX_TT_START_MATCH_BUTTON_02        = "sfx_start_match_button_02";
        public const string SFX_TT_UNLOCK_TOURNAMENT_01         = "sfx_unlock_tournament_01";
        public const string SFX_TT_UNLOCK_TOURNAMENT_02         = "sfx_unlock_tournament_02";
        public const string SFX_TT_UNLOCK_TOURNAMENT_03         = "sfx_unlock_tournament_03";
        public const string SFX_TT_VICTORY_SCREEN_01            = "sfx_victory_screen_01";
        public const string SFX_TT_VICTORY_SCREEN_02            = "sfx_victory_screen_02";
        #endregion region

        #region Music Requested
        /// <summary>
        /// Holds the arguments of the latest PlayMusic call, so ToggleMusic can pass them to
        /// PlayMusic again later. The values are set once, in the constructor.
        /// </summary>
        private class RequestedMusic
		{
			public RequestedMusic(string id, float vol, bool loop, bool stopall) {
				AudioID = id; Volume = vol; Loop = loop; StopAll = stopall;
			}

			public string AudioID { get; private set; }
			public float Volume { get; private set; }
			public bool Loop { get; private set; }
			public bool StopAll { get; private set; }
		}

		/// <summary>
		/// Null until the first PlayMusic call; while it is null, ToggleMusic(true) starts nothing.
		/// </summary>
		static RequestedMusic _requestedMusic;
		/// <summary>
		/// Set by DoPlayMusic to the started id. PlayMusic sets it to empty when asked for an empty
		/// id without stopAll; a stopAll call with an empty id leaves it unchanged.
		/// </summary>
		static string _currentlyPlayingMusic;
		/// <summary>
		/// Fade length used only when PlayMusic is given an empty id without stopAll.
		/// </summary>
		public static float FADEOUT_TIME = 2.0f;

		/// <summary>
		/// True when nothing is recorded as playing, or when the request names a different id.
		/// Example: playing "a" with request "b" gives true, so ToggleMusic starts "b"; with
		/// request "a" it gives false, so ToggleMusic only unpauses.
		/// </summary>
		static bool NewMusicRequested {
			get {
				return string.IsNullOrEmpty(_currentlyPlayingMusic) ||
					(_requestedMusic != null && _requestedMusic.AudioID != _currentlyPlayingMusic);
			}
		}

		/// <summary>
		/// When ToggleMusic starts a track again, the requested id usually differs from the
		/// recorded one, so this is true and PlayMusic calls AudioController.StopAll before it
		/// plays.
		/// </summary>
		static bool ShouldStopAllOtherMusic {
			get {
				return _requestedMusic == null || 
					_requestedMusic.StopAll || 
					_requestedMusic.AudioID != _currentlyPlayingMusic;	
			}
		}
		#endregion

		#region init
		public static void InitAudio() {
			// init the audio toolkit take 2. this time we need the manager to be there from the start
			var prefab = (Resources.Load("Prefabs/Audio/AudioController", typeof(GameObject))) as GameObject;
			PSAssert.Validate(prefab != null, "could not load audio controller prefab");
			
			// we can only pick one method to do auto creation, in this case via Resources
			SingletonMonoBehaviour<AudioController>.SetSingletonAutoCreate(prefab);
			// create manager
			SingletonMonoBehaviour<AudioController>.ActivateSingletonInstance();
			
			PSAssert.Validate(SingletonMonoBehaviour<AudioController>.DoesInstanceExist(), "audio controller should already exist on scene");
			PSDebug.LogInfo("init audio toolkit: " + AudioController.ToolkitVersion);

			AudioController.StopAll();
			AudioController.StopMusic();

			// Both switches start off. ToggleMusic(false) also pauses music, because the
			// controller instance now exists.
			ToggleMusic(false);
			ToggleSFX(false);
		}

		/// <summary>
		/// UnpauseAll resumes every paused track, including music paused because it is switched
		/// off. The ToggleMusic(false) call below pauses that music again.
		/// </summary>
		public static void Pause(bool pause){
			if (pause) {
				AudioController.PauseAll();
			} else {
				AudioController.UnpauseAll();
				if (!SFXEnabled) {
					ToggleSFX(false);
				}
				if (!BGMEnabled) {
					ToggleMusic(false);
				}
			}
		}

		/// <summary>
		/// Called only from PlayMusic. It asserts that the controller exists and that the scene has
		/// an AudioListener.
		/// </summary>
		private static void Validate() {
			PSAssert.Validate(SingletonMonoBehaviour<AudioController>.DoesInstanceExist(), "audio controller should already exist on scene");
			PSAssert.Validate(GameObjectHelper.FindObjectOfType<AudioListener>()!=null, "must have at least 1 audio listener");
		}
		#endregion

		#region Music
		/// <summary>
		/// Routes through the bool overload so that the pause and resume side effects run.
		/// </summary>
		public static void ToggleMusic() {
			ToggleMusic(!BGMEnabled);
		}

		/// <summary>
		/// Flips only the flag: sounds already playing keep playing, and later PlaySFX calls return
		/// 0.
		/// </summary>
		public static void ToggleSFX() {
			SFXEnabled = !SFXEnabled;
		}

		/// <summary>
		/// With no controller instance, only the flag changes. Example: PlayMusic("menu") while
		/// music is off records the request but plays nothing, so _currentlyPlayingMusic stays
		/// null; a later ToggleMusic(true) finds NewMusicRequested true and calls PlayMusic("menu",
		/// ..., true). Both pausing and unpausing use a zero fade.
		/// </summary>
		public static void ToggleMusic(bool state) {
			BGMEnabled = state;
			if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist()) {
				if (BGMEnabled) {
					if (_requestedMusic != null) {
						if (NewMusicRequested) {
							PlayMusic(_requestedMusic.AudioID, _requestedMusic.Volume, _requestedMusic.Loop, ShouldStopAllOtherMusic);
						} else {
							AudioController.UnpauseMusic(0f);
						}
					}
				} else {
					AudioController.PauseMusic(0f);
				}
			}
		}

		public static void ToggleSFX(bool state) {
			SFXEnabled = state;
		}

		public static bool IsMusicEnabled() {
			return BGMEnabled;
		}

		public static bool AreSFXEnabled() {
			return SFXEnabled;
		}

		/// <summary>
		/// The request is recorded before any check, so a call made while music is off, or with an
		/// empty id, still replaces what ToggleMusic will start later.
		/// </summary>
		public static void PlayMusic(string audioId, float volume = 1, bool loop = true, bool stopAll = false) {
			Validate();

			_requestedMusic = new RequestedMusic(audioId, volume, loop, stopAll);

			// Stops every sound, effects included, before the new track starts.
			if (stopAll) {
				AudioController.StopAll();
			}

				if (!string.IsNullOrEmpty(audioId)) {
					if (BGMEnabled) {
						DoPlayMusic(audioId, volume, loop);
					}
				} else if (!stopAll){
					// An empty id fades the current music out.
					AudioController.StopMusic(FADEOUT_TIME);
					_currentlyPlayingMusic = string.Empty;
				}
		}

		/// <summary>
		/// Attaches the music to the main camera's transform when a main camera exists; otherwise
		/// the music plays without a parent.
		/// </summary>
		private static void DoPlayMusic(string audioId, float volume = 1, bool loop = true) {

			AudioObject au;
			if(Camera.main==null){
				au= AudioController.PlayMusic(audioId, volume);
			}else{
				au= AudioController.PlayMusic(audioId, Camera.main.transform, volume, 0, 0);
			}

			PSAssert.Validate(au != null, "could not playback music " + audioId);
			if (au != null)
			{
				if (loop)
				{
					// Sets the loop mode on the audio item of the returned object, not on the
					// PlayMusic call itself.
					au.audioItem.Loop = AudioItem.LoopMode.LoopSequence;
				}
				else
				{
					au.audioItem.Loop = AudioItem.LoopMode.DoNotLoop;
				}
			}
			// Recorded even when playback returned null, so NewMusicRequested then treats this id
			// as playing.
			_currentlyPlayingMusic = audioId;
		}
		#endregion

		#region SFXs
		/// <summary>
		/// Returns 0 when effects are off, when the id is empty, when Play throws (the empty catch
		/// swallows it) or when Play returns null. Otherwise it returns the clip length of the
		/// played object. A transform attaches the sound to it.
		/// </summary>
		public static float PlaySFX(string audioId, float volume = 1, Transform transform = null) {
			if (!SFXEnabled) {
				return 0;
			}
			if(string.IsNullOrEmpty(audioId)){
				PSAssert.Fail("invalid audio id");
				return 0;
			}

			AudioObject au = null;
			try {
				if (transform == null) {
					au = AudioController.Play(audioId, volume, 0, 0);
				} else {
					au = AudioController.Play(audioId, transform, volume, 0, 0);
				}
			} catch {

			}

			return au != null ? au.clipLength : 0;
		}

		/// <summary>
		/// Does not check SFXEnabled, so it stops a sound even while effects are off. It returns
		/// false for an empty id and otherwise returns the controller's result.
		/// </summary>
		public static bool StopSFX(string audioId)	{
			if(string.IsNullOrEmpty(audioId)){
				PSAssert.Fail("invalid audio id");
				return false;
			}
			return AudioController.Stop(audioId);
		}
		#endregion
	}
}
