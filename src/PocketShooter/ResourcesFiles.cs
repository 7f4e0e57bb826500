/*
 * Holds the asset paths the game refers to, as public string constants gathered in one class so
 * callers use a name instead of typing a path. Each value is a slash-separated path relative to a
 * common root folder, with no file extension, and its first segment is a top-level folder such as
 * Characters, Drops, FX, Weapons or Weathers. The class has no methods and no state. Because every
 * member is a const, the compiler copies each value into the code that reads it, so a changed path
 * reaches that code only after it is rebuilt.
 */
namespace PocketShooter {
	/// <summary>
	/// Most constant names spell out the path in upper case, with folder separators and word breaks
	/// turned into underscores, so CHARACTERS_ENEMIES_ENM_TURRET_PREFAB maps to
	/// Characters/Enemies/enm_turret_prefab. Some entries below depart from that pattern. When they
	/// do, the string value decides which asset is meant and the name is only a label, so search by
	/// value when tracing a path.
	/// </summary>
	public class ResourcesFiles {

		/// <summary>
		/// These two entries sit under the Game folder, but their constant names leave out the
		/// folder segment that most other names carry.
		/// </summary>
		public const string PLAYER_SPAWNER 								= "Game/PlayerSpawner";
		public const string WAYPOINT_INDICATOR 							= "Game/WaypointIndicator";
		/// <summary>
		/// The cobra enemy has two separate paths, one for the head and one for the tail, and they
		/// share the same base name up to the last segment.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_COBRA_HEAD_PREFAB 	= "Characters/Enemies/enm_cobra_head_prefab";
		public const string CHARACTERS_ENEMIES_ENM_COBRA_TAIL_PREFAB 	= "Characters/Enemies/enm_cobra_tail_prefab";
		/// <summary>
		/// Enemy variants keep a base path and add a trailing suffix such as _bionic, _mb,
		/// _mb_blue, _mb_gold, _mb_purple or _boss. Not every base has every suffix. The kamikaze
		/// drone, for example, has only the plain, _bionic and _mb forms.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_DRONE_KAMIKAZE_PREFAB = "Characters/Enemies/enm_drone_kamikaze_prefab";
		public const string CHARACTERS_ENEMIES_ENM_DRONE_KAMIKAZE_PREFAB_BIONIC = "Characters/Enemies/enm_drone_kamikaze_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_DRONE_KAMIKAZE_PREFAB_MB = "Characters/Enemies/enm_drone_kamikaze_prefab_mb";
		/// <summary>
		/// The laser drone is the only drone with the three coloured _mb forms, blue, gold and
		/// purple. Plain _mb does not exist for it, so its suffix list differs from the kamikaze
		/// drone above.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_DRONE_LASER_PREFAB 	= "Characters/Enemies/enm_drone_laser_prefab";
		public const string CHARACTERS_ENEMIES_ENM_DRONE_LASER_PREFAB_BIONIC = "Characters/Enemies/enm_drone_laser_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_DRONE_LASER_PREFAB_MB_BLUE = "Characters/Enemies/enm_drone_laser_prefab_mb_blue";
		public const string CHARACTERS_ENEMIES_ENM_DRONE_LASER_PREFAB_MB_GOLD = "Characters/Enemies/enm_drone_laser_prefab_mb_gold";
		public const string CHARACTERS_ENEMIES_ENM_DRONE_LASER_PREFAB_MB_PURPLE = "Characters/Enemies/enm_drone_laser_prefab_mb_purple";
		/// <summary>
		/// The melee drone has only a plain and a _bionic form, with no _mb entry.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_DRONE_MELEE_PREFAB 	= "Characters/Enemies/enm_drone_melee_prefab";
		public const string CHARACTERS_ENEMIES_ENM_DRONE_MELEE_PREFAB_BIONIC = "Characters/Enemies/enm_drone_melee_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_HOPPER_PREFAB 		= "Characters/Enemies/enm_hopper_prefab";
		public const string CHARACTERS_ENEMIES_ENM_HOPPER_PREFAB_BIONIC = "Characters/Enemies/enm_hopper_prefab_bionic";
		/// <summary>
		/// The large heavy enemy has the fullest set of variants in this group: plain, _bionic and
		/// the three coloured _mb forms.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_LARGE_HEAVY_PREFAB 	= "Characters/Enemies/enm_large_heavy_prefab";
		public const string CHARACTERS_ENEMIES_ENM_LARGE_HEAVY_PREFAB_BIONIC = "Characters/Enemies/enm_large_heavy_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_LARGE_HEAVY_PREFAB_MB_BLUE = "Characters/Enemies/enm_large_heavy_prefab_mb_blue";
		public const string CHARACTERS_ENEMIES_ENM_LARGE_HEAVY_PREFAB_MB_GOLD = "Characters/Enemies/enm_large_heavy_prefab_mb_gold";
		public const string CHARACTERS_ENEMIES_ENM_LARGE_HEAVY_PREFAB_MB_PURPLE = "Characters/Enemies/enm_large_heavy_prefab_mb_purple";
		/// <summary>
		/// The large light, small light and small melee enemies each have exactly a plain and a
		/// _bionic path.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_LARGE_LIGHT_PREFAB 	= "Characters/Enemies/enm_large_light_prefab";
		public const string CHARACTERS_ENEMIES_ENM_LARGE_LIGHT_PREFAB_BIONIC = "Characters/Enemies/enm_large_light_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_SMALL_LIGHT_PREFAB 	= "Characters/Enemies/enm_small_light_prefab";
		public const string CHARACTERS_ENEMIES_ENM_SMALL_LIGHT_PREFAB_BIONIC = "Characters/Enemies/enm_small_light_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_SMALL_MELEE_PREFAB 	= "Characters/Enemies/enm_small_melee_prefab";
		public const string CHARACTERS_ENEMIES_ENM_SMALL_MELEE_PREFAB_BIONIC = "Characters/Enemies/enm_small_melee_prefab_bionic";
		/// <summary>
		/// The two spawn projector entries differ in the word triple before _prefab rather than in
		/// a trailing suffix, and neither has a _bionic form.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_SPAWNPROJECTOR_PREFAB = "Characters/Enemies/enm_spawnprojector_prefab";
		public const string CHARACTERS_ENEMIES_ENM_SPAWNPROJECTOR_TRIPLE_PREFAB = "Characters/Enemies/enm_spawnprojector_triple_prefab";
		public const string CHARACTERS_ENEMIES_ENM_STANDARD_HEAVY_PREFAB = "Characters/Enemies/enm_standard_heavy_prefab";
		public const string CHARACTERS_ENEMIES_ENM_STANDARD_HEAVY_PREFAB_BIONIC = "Characters/Enemies/enm_standard_heavy_prefab_bionic";
		/// <summary>
		/// This is one of two _boss paths in the file. The other is the xlarge enemy further down.
		/// Only the heavy standard enemy has a boss form; the light and medium ones do not.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_STANDARD_HEAVY_PREFAB_BOSS = "Characters/Enemies/enm_standard_heavy_prefab_boss";
		public const string CHARACTERS_ENEMIES_ENM_STANDARD_LIGHT_PREFAB = "Characters/Enemies/enm_standard_light_prefab";
		public const string CHARACTERS_ENEMIES_ENM_STANDARD_LIGHT_PREFAB_BIONIC = "Characters/Enemies/enm_standard_light_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_STANDARD_MEDIUM_PREFAB = "Characters/Enemies/enm_standard_medium_prefab";
		public const string CHARACTERS_ENEMIES_ENM_STANDARD_MEDIUM_PREFAB_BIONIC = "Characters/Enemies/enm_standard_medium_prefab_bionic";
		/// <summary>
		/// The standard medium enemy has a plain _mb form without a colour, unlike the large heavy
		/// and xlarge biped, which have only coloured _mb forms.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_STANDARD_MEDIUM_PREFAB_MB = "Characters/Enemies/enm_standard_medium_prefab_mb";
		public const string CHARACTERS_ENEMIES_ENM_TELEPORTER_PREFAB 	= "Characters/Enemies/enm_teleporter_prefab";
		public const string CHARACTERS_ENEMIES_ENM_TELEPORTER_PREFAB_BIONIC = "Characters/Enemies/enm_teleporter_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_TURRET_PREFAB 		= "Characters/Enemies/enm_turret_prefab";
		public const string CHARACTERS_ENEMIES_ENM_TURRET_PREFAB_BIONIC = "Characters/Enemies/enm_turret_prefab_bionic";
		/// <summary>
		/// The xlarge biped has a _bionic form and the three coloured _mb forms, the same set as
		/// the large heavy enemy.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_XLARGE_BIPED_PREFAB = "Characters/Enemies/enm_xlarge_biped_prefab";
		public const string CHARACTERS_ENEMIES_ENM_XLARGE_BIPED_PREFAB_BIONIC = "Characters/Enemies/enm_xlarge_biped_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_XLARGE_BIPED_PREFAB_MB_BLUE = "Characters/Enemies/enm_xlarge_biped_prefab_mb_blue";
		public const string CHARACTERS_ENEMIES_ENM_XLARGE_BIPED_PREFAB_MB_GOLD = "Characters/Enemies/enm_xlarge_biped_prefab_mb_gold";
		public const string CHARACTERS_ENEMIES_ENM_XLARGE_BIPED_PREFAB_MB_PURPLE = "Characters/Enemies/enm_xlarge_biped_prefab_mb_purple";
		/// <summary>
		/// The plain xlarge enemy differs from the xlarge biped above. It has _bionic and _boss
		/// forms and no _mb forms.
		/// </summary>
		public const string CHARACTERS_ENEMIES_ENM_XLARGE_PREFAB 		= "Characters/Enemies/enm_xlarge_prefab";
		public const string CHARACTERS_ENEMIES_ENM_XLARGE_PREFAB_BIONIC = "Characters/Enemies/enm_xlarge_prefab_bionic";
		public const string CHARACTERS_ENEMIES_ENM_XLARGE_PREFAB_BOSS 	= "Characters/Enemies/enm_xlarge_prefab_boss";
		/// <summary>
		/// These two prototype entries lack the enm_ prefix the other enemy paths use, and they
		/// have no variants.
		/// </summary>
		public const string CHARACTERS_ENEMIES_PROTOTYPE_DRONE_BRAIN_PREFAB = "Characters/Enemies/prototype_drone_brain_prefab";
		public const string CHARACTERS_ENEMIES_PROTOTYPE_MINE_PREFAB 	= "Characters/Enemies/prototype_mine_prefab";
		/// <summary>
		/// Player armor paths are numbered with two zero-padded digits. Code that builds one from
		/// an index must pad it: index 3 becomes plr_armor_03, not plr_armor_3.
		/// </summary>
		public const string CHARACTERS_PLAYERS_PLR_ARMOR_01 			= "Characters/Players/plr_armor_01";
		public const string CHARACTERS_PLAYERS_PLR_ARMOR_02 			= "Characters/Players/plr_armor_02";
		public const string CHARACTERS_PLAYERS_PLR_ARMOR_03 			= "Characters/Players/plr_armor_03";
		public const string CHARACTERS_PLAYERS_PLR_ARMOR_04 			= "Characters/Players/plr_armor_04";
		/// <summary>
		/// Perk_Grey starts with capitals while its neighbours under Drops are all lower case. Copy
		/// it exactly as written when matching it to an asset name.
		/// </summary>
		public const string DROPS_PERK_GREY 							= "Drops/Perk_Grey";
		public const string DROPS_AMMO 									= "Drops/ammo";
		public const string DROPS_COINS 								= "Drops/coins";
		/// <summary>
		/// The common, uncommon, rare and epic entries are files named after a rarity tier, each
		/// directly under Drops.
		/// </summary>
		public const string DROPS_COMMON 								= "Drops/common";
		public const string DROPS_EPIC 									= "Drops/epic";
		public const string DROPS_HEALTH 								= "Drops/health";
		/// <summary>
		/// Unlike the other tiers, this path points to an asset named VFX_legendary_perk_highlight,
		/// not to a file called legendary. The constant name alone does not show that.
		/// </summary>
		public const string DROPS_LEGENDARY 							= "Drops/VFX_legendary_perk_highlight";
		public const string DROPS_RARE 									= "Drops/rare";
		public const string DROPS_UNCOMMON 								= "Drops/uncommon";
		/// <summary>
		/// FX paths mix naming styles. Some use spaces, as in Blob Shadow Projector and VFX Enemy
		/// Enrage, some use CamelCase and some use lower case. The spaces belong to the path and
		/// must stay.
		/// </summary>
		public const string FX_BASE_PERK_CARD_EFFECT_OVERLAY 			= "FX/BasePerkCardEffectOverlay";
		public const string FX_BLOB_SHADOW_PROJECTOR 					= "FX/Blob Shadow Projector";
		public const string FX_DROP_BOX_SPAWN_PURPLE 					= "FX/DropBoxSpawn_purple";
		public const string FX_DROPPICKUP 								= "FX/Droppickup";
		public const string FX_ENEMY_BEAM1 								= "FX/Enemy_Beam1";
		public const string FX_HOPPER_LOCK 								= "FX/HopperLock";
		public const string FX_TELEPORT_BALL 							= "FX/Teleport_Ball";
		/// <summary>
		/// The constant name drops the spaces in this path, and so does the one below for VFX Perk
		/// Highlight. The string value keeps them.
		/// </summary>
		public const string FX_VFXENEMY_ENRAGE 							= "FX/VFX Enemy Enrage";
		public const string FX_VFXPERK_HIGHLIGHT 						= "FX/VFX Perk Highlight";
		/// <summary>
		/// These two FX entries start with lower-case letters while the FX entries above start with
		/// capitals.
		/// </summary>
		public const string FX_GEAR_FLOATATION 							= "FX/gear_Floatation";
		public const string FX_TELEPORTER_FX 							= "FX/teleporterFX";
		/// <summary>
		/// This is the only entry under the Init folder.
		/// </summary>
		public const string INIT_SAVE_GAME_MANAGER 						= "Init/SaveGameManager";
		/// <summary>
		/// The PodSpawner folder holds two entries, and their names keep the folder as a prefix.
		/// </summary>
		public const string POD_SPAWNER_BOMB_PLAYER 					= "PodSpawner/BombPlayer";
		public const string POD_SPAWNER_COMPUTER_NPC 					= "PodSpawner/ComputerNPC";
		public const string PREFABS_PERKS_UIPERK_FUSE_THUMBNAIL_BLOCKER = "Prefabs/Perks/UIPerkFuseThumbnailBlocker";
		/// <summary>
		/// The four generic popup paths differ in the number of buttons, one, two or three, plus a
		/// wide one-button form. All of them sit in Prefabs/PopupPrefabs.
		/// </summary>
		public const string PREFABS_POPUP_PREFABS_GENERIC_ONE_BUTTON_POPUP = "Prefabs/PopupPrefabs/GenericOneButtonPopup";
		public const string PREFABS_POPUP_PREFABS_GENERIC_ONE_BUTTON_WIDE_POPUP = "Prefabs/PopupPrefabs/GenericOneButtonWidePopup";
		public const string PREFABS_POPUP_PREFABS_GENERIC_THREE_BUTTON_POPUP = "Prefabs/PopupPrefabs/GenericThreeButtonPopup";
		public const string PREFABS_POPUP_PREFABS_GENERIC_TWO_BUTTON_POPUP = "Prefabs/PopupPrefabs/GenericTwoButtonPopup";
		/// <summary>
		/// Each UI prefab here starts with prefab_UI_. The loading screen spells its last word
		/// loadingScreen with a lower-case l, unlike ColorPicker, Label and Tooltip.
		/// </summary>
		public const string PREFABS_UI_PREFAB_UI_COLOR_PICKER 			= "Prefabs/UI/prefab_UI_ColorPicker";
		public const string PREFABS_UI_PREFAB_UI_LABEL 					= "Prefabs/UI/prefab_UI_Label";
		public const string PREFABS_UI_PREFAB_UI_TOOLTIP 				= "Prefabs/UI/prefab_UI_Tooltip";
		public const string PREFABS_UI_PREFAB_UI_LOADING_SCREEN 		= "Prefabs/UI/prefab_UI_loadingScreen";
		/// <summary>
		/// The crafting folder name is lower case, as are the tournament and map folders below,
		/// while Perks, PopupPrefabs and UI are capitalised.
		/// </summary>
		public const string PREFABS_CRAFTING_UICRAFTING_SLOT 			= "Prefabs/crafting/UICraftingSlot";
		/// <summary>
		/// The constant name leaves out the PREFAB word that sits inside the file name
		/// prefab_UI_RankingEntry.
		/// </summary>
		public const string PREFABS_UI_TOURNAMENT_RANKING_ENTRY 		= "Prefabs/tournament/prefab_UI_RankingEntry";
		public const string TUTORIAL_TUTORIAL_STEP_TRIGGER 				= "Tutorial/TutorialStepTrigger";
		/// <summary>
		/// This path sits under a top-level UI folder, which is separate from the Prefabs/UI folder
		/// used for the label, tooltip and loading screen above.
		/// </summary>
		public const string UI_KAMIKAZE_INDICATOR 						= "UI/KamikazeIndicator";
		/// <summary>
		/// Enemy weapons come in three parallel groups with the same suffixes in the same order:
		/// bullets here, flashes under Weapons/Old/Flashes and weapon prefabs under
		/// Weapons/prefabs/enemies. Adding or renaming an enemy weapon keeps the groups parallel
		/// only if all three are changed together.
		/// </summary>
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_A2S8_SUBMACHINE_BIONIC = "Weapons/Bullets/enemies/bullet_enm_a2s8_submachine_bionic";
		/// <summary>
		/// The boss rocket3 entries come as a, b and c forms, and all three end in _bionic.
		/// </summary>
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_BOSS_A2_ROCKET3A_BIONIC = "Weapons/Bullets/enemies/bullet_enm_boss_a2_rocket3a_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_BOSS_A2_ROCKET3B_BIONIC = "Weapons/Bullets/enemies/bullet_enm_boss_a2_rocket3b_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_BOSS_A2_ROCKET3C_BIONIC = "Weapons/Bullets/enemies/bullet_enm_boss_a2_rocket3c_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_LARGE_SUBMACHINE_BIONIC = "Weapons/Bullets/enemies/bullet_enm_large_submachine_bionic";
		/// <summary>
		/// Most enemy weapons come in a _bionic and _reptile pair, as this large submachine pair
		/// shows.
		/// </summary>
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_LARGE_SUBMACHINE_REPTILE = "Weapons/Bullets/enemies/bullet_enm_large_submachine_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_LASER_BIONIC = "Weapons/Bullets/enemies/bullet_enm_laser_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_LASER_REPTILE = "Weapons/Bullets/enemies/bullet_enm_laser_reptile";
		/// <summary>
		/// The miniboss entries do not pair up. The drone laser has only a _bionic form, while
		/// minigun, plasma, rocket2 and rocket have only _reptile forms.
		/// </summary>
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_MINIBOSS_DRONE_LASER_BIONIC = "Weapons/Bullets/enemies/bullet_enm_miniboss_drone_laser_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_MINIBOSS_MINIGUN_REPTILE = "Weapons/Bullets/enemies/bullet_enm_miniboss_minigun_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_MINIBOSS_PLASMA_REPTILE = "Weapons/Bullets/enemies/bullet_enm_miniboss_plasma_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_MINIBOSS_ROCKET2_REPTILE = "Weapons/Bullets/enemies/bullet_enm_miniboss_rocket2_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_MINIBOSS_ROCKET_REPTILE = "Weapons/Bullets/enemies/bullet_enm_miniboss_rocket_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_MINIGUN_BIONIC = "Weapons/Bullets/enemies/bullet_enm_minigun_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_MINIGUN_REPTILE = "Weapons/Bullets/enemies/bullet_enm_minigun_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_PHASE_BIONIC = "Weapons/Bullets/enemies/bullet_enm_phase_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_PHASE_REPTILE = "Weapons/Bullets/enemies/bullet_enm_phase_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_PISTOL_BIONIC = "Weapons/Bullets/enemies/bullet_enm_pistol_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_PISTOL_REPTILE = "Weapons/Bullets/enemies/bullet_enm_pistol_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_PLASMA_BIONIC = "Weapons/Bullets/enemies/bullet_enm_plasma_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_PLASMA_REPTILE = "Weapons/Bullets/enemies/bullet_enm_plasma_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_ROCKET_BIONIC = "Weapons/Bullets/enemies/bullet_enm_rocket_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_ROCKET_REPTILE = "Weapons/Bullets/enemies/bullet_enm_rocket_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_SHOTGUN_BIONIC = "Weapons/Bullets/enemies/bullet_enm_shotgun_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_SHOTGUN_REPTILE = "Weapons/Bullets/enemies/bullet_enm_shotgun_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_SUBMACHINE_BIONIC = "Weapons/Bullets/enemies/bullet_enm_submachine_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_SUBMACHINE_REPTILE = "Weapons/Bullets/enemies/bullet_enm_submachine_reptile";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_TURRET_BIONIC = "Weapons/Bullets/enemies/bullet_enm_turret_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_TURRET_REPTILE = "Weapons/Bullets/enemies/bullet_enm_turret_reptile";
		/// <summary>
		/// Turret rocket is a separate pair from both turret and rocket, so all three have their
		/// own bionic and reptile bullets.
		/// </summary>
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_TURRET_ROCKET_BIONIC = "Weapons/Bullets/enemies/bullet_enm_turret_rocket_bionic";
		public const string WEAPONS_BULLETS_ENEMIES_BULLET_ENM_TURRET_ROCKET_REPTILE = "Weapons/Bullets/enemies/bullet_enm_turret_rocket_reptile";
		/// <summary>
		/// Player bullets carry no faction suffix. Higher tiers add a digit, while the first tier
		/// has none: the third shotgun tier is bullet_shotgun3, but the first is bullet_shotgun,
		/// not bullet_shotgun1.
		/// </summary>
		public const string WEAPONS_BULLETS_PLAYER_BULLET_ASSAULT 				= "Weapons/Bullets/player/bullet_assault";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_GRENADE 				= "Weapons/Bullets/player/bullet_grenade";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_PISTOL 				= "Weapons/Bullets/player/bullet_pistol";
		/// <summary>
		/// Rockets go up to tier 3, shotguns to 4 and submachine guns to 5, matching the player
		/// weapon prefabs further down.
		/// </summary>
		public const string WEAPONS_BULLETS_PLAYER_BULLET_ROCKET 				= "Weapons/Bullets/player/bullet_rocket";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_ROCKET2 				= "Weapons/Bullets/player/bullet_rocket2";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_ROCKET3 				= "Weapons/Bullets/player/bullet_rocket3";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_SHOTGUN 				= "Weapons/Bullets/player/bullet_shotgun";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_SHOTGUN2 				= "Weapons/Bullets/player/bullet_shotgun2";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_SHOTGUN3 				= "Weapons/Bullets/player/bullet_shotgun3";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_SHOTGUN4 				= "Weapons/Bullets/player/bullet_shotgun4";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_SUBMACHINE 			= "Weapons/Bullets/player/bullet_submachine";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_SUBMACHINE2 			= "Weapons/Bullets/player/bullet_submachine2";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_SUBMACHINE3 			= "Weapons/Bullets/player/bullet_submachine3";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_SUBMACHINE4 			= "Weapons/Bullets/player/bullet_submachine4";
		public const string WEAPONS_BULLETS_PLAYER_BULLET_SUBMACHINE5 			= "Weapons/Bullets/player/bullet_submachine5";
		/// <summary>
		/// The bullets under Weapons/Old/Bullets follow no single naming style. There are CamelCase
		/// parts such as TurretTower_Lgun, spaces as in bullet_default 1 and bullet_grenade 1, and
		/// enm_ names that are not split into bionic and reptile.
		/// </summary>
		public const string WEAPONS_OLD_BULLETS_BULLET_TURRET_TOWER_LGUN 		= "Weapons/Old/Bullets/bullet_TurretTower_Lgun";
		public const string WEAPONS_OLD_BULLETS_BULLET_ALIEN1 					= "Weapons/Old/Bullets/bullet_alien1";
		public const string WEAPONS_OLD_BULLETS_BULLET_ALIEN2 					= "Weapons/Old/Bullets/bullet_alien2";
		/// <summary>
		/// The path ends with a space followed by 1, while the constant name turns that space into
		/// an underscore. bullet_grenade 1 below does the same.
		/// </summary>
		public const string WEAPONS_OLD_BULLETS_BULLET_DEFAULT_1 				= "Weapons/Old/Bullets/bullet_default 1";
		public const string WEAPONS_OLD_BULLETS_BULLET_DEFAULT_ELECTRIC 		= "Weapons/Old/Bullets/bullet_default_electric";
		public const string WEAPONS_OLD_BULLETS_BULLET_DEFAULT_PLASMA 			= "Weapons/Old/Bullets/bullet_default_plasma";
		public const string WEAPONS_OLD_BULLETS_BULLET_ENM_ASSAULT2 			= "Weapons/Old/Bullets/bullet_enm_assault2";
		public const string WEAPONS_OLD_BULLETS_BULLET_ENM_SHOTGUN_HEAVY 		= "Weapons/Old/Bullets/bullet_enm_shotgun_heavy";
		public const string WEAPONS_OLD_BULLETS_BULLET_ENM_SUBMACHINE2 			= "Weapons/Old/Bullets/bullet_enm_submachine2";
		public const string WEAPONS_OLD_BULLETS_BULLET_GRENADE_1 				= "Weapons/Old/Bullets/bullet_grenade 1";
		public const string WEAPONS_OLD_BULLETS_BULLET_GRENADE_LAUNCHER 		= "Weapons/Old/Bullets/bullet_grenade_launcher";
		public const string WEAPONS_OLD_BULLETS_BULLET_LASERRAIL 				= "Weapons/Old/Bullets/bullet_laserrail";
		public const string WEAPONS_OLD_BULLETS_BULLET_PISTOL2 					= "Weapons/Old/Bullets/bullet_pistol2";
		public const string WEAPONS_OLD_BULLETS_BULLET_PLASMA_RIFLE 			= "Weapons/Old/Bullets/bullet_plasma_rifle";
		public const string WEAPONS_OLD_BULLETS_BULLET_REVOLVER 				= "Weapons/Old/Bullets/bullet_revolver";
		public const string WEAPONS_OLD_BULLETS_BULLET_RIFLE 					= "Weapons/Old/Bullets/bullet_rifle";
		public const string WEAPONS_OLD_BULLETS_BULLET_ROCKET_ORIG 				= "Weapons/Old/Bullets/bullet_rocket_orig";
		public const string WEAPONS_OLD_BULLETS_BULLET_SIMPLE 					= "Weapons/Old/Bullets/bullet_simple";
		/// <summary>
		/// The enemy flash entries live under the Old folder but mirror the enemy bullets entry for
		/// entry, from a2s8_submachine_bionic down to turret_rocket_reptile.
		/// </summary>
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_A2S8_SUBMACHINE_BIONIC = "Weapons/Old/Flashes/flash_enm_a2s8_submachine_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_BOSS_A2_ROCKET3A_BIONIC = "Weapons/Old/Flashes/flash_enm_boss_a2_rocket3a_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_BOSS_A2_ROCKET3B_BIONIC = "Weapons/Old/Flashes/flash_enm_boss_a2_rocket3b_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_BOSS_A2_ROCKET3C_BIONIC = "Weapons/Old/Flashes/flash_enm_boss_a2_rocket3c_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_LARGE_SUBMACHINE_BIONIC = "Weapons/Old/Flashes/flash_enm_large_submachine_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_LARGE_SUBMACHINE_REPTILE = "Weapons/Old/Flashes/flash_enm_large_submachine_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_LASER_BIONIC = "Weapons/Old/Flashes/flash_enm_laser_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_LASER_REPTILE = "Weapons/Old/Flashes/flash_enm_laser_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_MINIBOSS_DRONE_LASER_BIONIC = "Weapons/Old/Flashes/flash_enm_miniboss_drone_laser_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_MINIBOSS_MINIGUN_REPTILE = "Weapons/Old/Flashes/flash_enm_miniboss_minigun_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_MINIBOSS_PLASMA_REPTILE = "Weapons/Old/Flashes/flash_enm_miniboss_plasma_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_MINIBOSS_ROCKET2_REPTILE = "Weapons/Old/Flashes/flash_enm_miniboss_rocket2_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_MINIBOSS_ROCKET_REPTILE = "Weapons/Old/Flashes/flash_enm_miniboss_rocket_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_MINIGUN_BIONIC = "Weapons/Old/Flashes/flash_enm_minigun_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_MINIGUN_REPTILE = "Weapons/Old/Flashes/flash_enm_minigun_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_PHASE_BIONIC = "Weapons/Old/Flashes/flash_enm_phase_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_PHASE_REPTILE = "Weapons/Old/Flashes/flash_enm_phase_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_PISTOL_BIONIC = "Weapons/Old/Flashes/flash_enm_pistol_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_PISTOL_REPTILE = "Weapons/Old/Flashes/flash_enm_pistol_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_PLASMA_BIONIC = "Weapons/Old/Flashes/flash_enm_plasma_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_PLASMA_REPTILE = "Weapons/Old/Flashes/flash_enm_plasma_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_ROCKET_BIONIC = "Weapons/Old/Flashes/flash_enm_rocket_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_ROCKET_REPTILE = "Weapons/Old/Flashes/flash_enm_rocket_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_SHOTGUN_BIONIC = "Weapons/Old/Flashes/flash_enm_shotgun_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_SHOTGUN_REPTILE = "Weapons/Old/Flashes/flash_enm_shotgun_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_SUBMACHINE_BIONIC = "Weapons/Old/Flashes/flash_enm_submachine_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_SUBMACHINE_REPTILE = "Weapons/Old/Flashes/flash_enm_submachine_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_TURRET_BIONIC = "Weapons/Old/Flashes/flash_enm_turret_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_TURRET_REPTILE = "Weapons/Old/Flashes/flash_enm_turret_reptile";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_TURRET_ROCKET_BIONIC = "Weapons/Old/Flashes/flash_enm_turret_rocket_bionic";
		public const string WEAPONS_OLD_FLASHES_FLASH_ENM_TURRET_ROCKET_REPTILE = "Weapons/Old/Flashes/flash_enm_turret_rocket_reptile";
		/// <summary>
		/// Player flashes stop at shotgun3 and submachine4, one tier short of the numbered player
		/// bullets and weapon prefabs. There are no assault or pistol flashes. The grenade launcher
		/// flash is spelled grenadeLauncher in mixed case.
		/// </summary>
		public const string WEAPONS_OLD_FLASHES_FLASH_GRENADE_LAUNCHER 			= "Weapons/Old/Flashes/flash_grenadeLauncher";
		public const string WEAPONS_OLD_FLASHES_FLASH_ROCKET 					= "Weapons/Old/Flashes/flash_rocket";
		public const string WEAPONS_OLD_FLASHES_FLASH_ROCKET2 					= "Weapons/Old/Flashes/flash_rocket2";
		public const string WEAPONS_OLD_FLASHES_FLASH_ROCKET3 					= "Weapons/Old/Flashes/flash_rocket3";
		public const string WEAPONS_OLD_FLASHES_FLASH_SHOTGUN 					= "Weapons/Old/Flashes/flash_shotgun";
		public const string WEAPONS_OLD_FLASHES_FLASH_SHOTGUN2 					= "Weapons/Old/Flashes/flash_shotgun2";
		public const string WEAPONS_OLD_FLASHES_FLASH_SHOTGUN3 					= "Weapons/Old/Flashes/flash_shotgun3";
		public const string WEAPONS_OLD_FLASHES_FLASH_SUBMACHINE 				= "Weapons/Old/Flashes/flash_submachine";
		public const string WEAPONS_OLD_FLASHES_FLASH_SUBMACHINE2 				= "Weapons/Old/Flashes/flash_submachine2";
		public const string WEAPONS_OLD_FLASHES_FLASH_SUBMACHINE3 				= "Weapons/Old/Flashes/flash_submachine3";
		public const string WEAPONS_OLD_FLASHES_FLASH_SUBMACHINE4 				= "Weapons/Old/Flashes/flash_submachine4";
		/// <summary>
		/// This is the only entry under Weapons/Special.
		/// </summary>
		public const string WEAPONS_SPECIAL_AIR_STRIKE_ROCKET 					= "Weapons/Special/AirStrikeRocket";
		/// <summary>
		/// This entry sits under Weapons/models, not Weapons/prefabs, and is the only models path
		/// in the file.
		/// </summary>
		public const string WEAPONS_MODELS_ENEMIES_ENM_EMPTY 					= "Weapons/models/enemies/enm_empty";
		/// <summary>
		/// Both weapon prefab groups include a default entry alongside their named weapons.
		/// </summary>
		public const string WEAPONS_PREFABS_ENEMIES_DEFAULT 					= "Weapons/prefabs/enemies/default";
		/// <summary>
		/// These enemy weapon prefabs repeat the same suffixes as the enemy bullets and flashes, in
		/// the same order.
		/// </summary>
		public const string WEAPONS_PREFABS_ENEMIES_ENM_A2S8_SUBMACHINE_BIONIC 	= "Weapons/prefabs/enemies/enm_a2s8_submachine_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_BOSS_A2_ROCKET3A_BIONIC = "Weapons/prefabs/enemies/enm_boss_a2_rocket3a_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_BOSS_A2_ROCKET3B_BIONIC = "Weapons/prefabs/enemies/enm_boss_a2_rocket3b_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_BOSS_A2_ROCKET3C_BIONIC = "Weapons/prefabs/enemies/enm_boss_a2_rocket3c_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_LARGE_SUBMACHINE_BIONIC = "Weapons/prefabs/enemies/enm_large_submachine_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_LARGE_SUBMACHINE_REPTILE = "Weapons/prefabs/enemies/enm_large_submachine_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_LASER_BIONIC 			= "Weapons/prefabs/enemies/enm_laser_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_LASER_REPTILE 			= "Weapons/prefabs/enemies/enm_laser_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_MINIBOSS_DRONE_LASER_BIONIC = "Weapons/prefabs/enemies/enm_miniboss_drone_laser_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_MINIBOSS_MINIGUN_REPTILE = "Weapons/prefabs/enemies/enm_miniboss_minigun_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_MINIBOSS_PLASMA_REPTILE = "Weapons/prefabs/enemies/enm_miniboss_plasma_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_MINIBOSS_ROCKET2_REPTILE = "Weapons/prefabs/enemies/enm_miniboss_rocket2_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_MINIBOSS_ROCKET_REPTILE = "Weapons/prefabs/enemies/enm_miniboss_rocket_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_MINIGUN_BIONIC 			= "Weapons/prefabs/enemies/enm_minigun_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_MINIGUN_REPTILE 		= "Weapons/prefabs/enemies/enm_minigun_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_PHASE_BIONIC 			= "Weapons/prefabs/enemies/enm_phase_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_PHASE_REPTILE 			= "Weapons/prefabs/enemies/enm_phase_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_PISTOL_BIONIC 			= "Weapons/prefabs/enemies/enm_pistol_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_PISTOL_REPTILE 			= "Weapons/prefabs/enemies/enm_pistol_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_PLASMA_BIONIC 			= "Weapons/prefabs/enemies/enm_plasma_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_PLASMA_REPTILE 			= "Weapons/prefabs/enemies/enm_plasma_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_ROCKET_BIONIC 			= "Weapons/prefabs/enemies/enm_rocket_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_ROCKET_REPTILE 			= "Weapons/prefabs/enemies/enm_rocket_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_SHOTGUN_BIONIC 			= "Weapons/prefabs/enemies/enm_shotgun_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_SHOTGUN_REPTILE 		= "Weapons/prefabs/enemies/enm_shotgun_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_SUBMACHINE_BIONIC 		= "Weapons/prefabs/enemies/enm_submachine_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_SUBMACHINE_REPTILE 		= "Weapons/prefabs/enemies/enm_submachine_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_TURRET_BIONIC 			= "Weapons/prefabs/enemies/enm_turret_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_TURRET_REPTILE 			= "Weapons/prefabs/enemies/enm_turret_reptile";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_TURRET_ROCKET_BIONIC 	= "Weapons/prefabs/enemies/enm_turret_rocket_bionic";
		public const string WEAPONS_PREFABS_ENEMIES_ENM_TURRET_ROCKET_REPTILE 	= "Weapons/prefabs/enemies/enm_turret_rocket_reptile";
		/// <summary>
		/// Player weapon prefabs cover only default, rocket, shotgun and submachine, with the same
		/// tier digits as the player bullets. There are no assault, grenade or pistol prefabs here,
		/// although bullets exist for them.
		/// </summary>
		public const string WEAPONS_PREFABS_PLAYER_DEFAULT 						= "Weapons/prefabs/player/default";
		public const string WEAPONS_PREFABS_PLAYER_ROCKET 						= "Weapons/prefabs/player/rocket";
		public const string WEAPONS_PREFABS_PLAYER_ROCKET2 						= "Weapons/prefabs/player/rocket2";
		public const string WEAPONS_PREFABS_PLAYER_ROCKET3 						= "Weapons/prefabs/player/rocket3";
		public const string WEAPONS_PREFABS_PLAYER_SHOTGUN 						= "Weapons/prefabs/player/shotgun";
		public const string WEAPONS_PREFABS_PLAYER_SHOTGUN2 					= "Weapons/prefabs/player/shotgun2";
		public const string WEAPONS_PREFABS_PLAYER_SHOTGUN3 					= "Weapons/prefabs/player/shotgun3";
		public const string WEAPONS_PREFABS_PLAYER_SHOTGUN4 					= "Weapons/prefabs/player/shotgun4";
		public const string WEAPONS_PREFABS_PLAYER_SUBMACHINE 					= "Weapons/prefabs/player/submachine";
		public const string WEAPONS_PREFABS_PLAYER_SUBMACHINE2 					= "Weapons/prefabs/player/submachine2";
		public const string WEAPONS_PREFABS_PLAYER_SUBMACHINE3 					= "Weapons/prefabs/player/submachine3";
		public const string WEAPONS_PREFABS_PLAYER_SUBMACHINE4 					= "Weapons/prefabs/player/submachine4";
		public const string WEAPONS_PREFABS_PLAYER_SUBMACHINE5 					= "Weapons/prefabs/player/submachine5";
		/// <summary>
		/// Each of the three weathers, autumn, ember and rain, has a base path and a path with a
		/// _particle suffix.
		/// </summary>
		public const string WEATHERS_AUTUMN 									= "Weathers/autumn";
		public const string WEATHERS_AUTUMN_PARTICLE 							= "Weathers/autumn_particle";
		public const string WEATHERS_EMBER 										= "Weathers/ember";
		public const string WEATHERS_EMBER_PARTICLE 							= "Weathers/ember_particle";
		public const string WEATHERS_RAIN 										= "Weathers/rain";
		public const string WEATHERS_RAIN_PARTICLE 								= "Weathers/rain_particle";
		/// <summary>
		/// These two constants start with MAP_, but their paths sit under Prefabs/map, so the name
		/// prefix does not match the folder.
		/// </summary>
		public const string MAP_UIMAP_BACK_TO_CONTINENT_BUTTON 					= "Prefabs/map/UIMapBackToContinentButton";
		public const string MAP_UIMAP_MISSION_ICON 								= "Prefabs/map/UIMapMissionIcon";
	}
}
