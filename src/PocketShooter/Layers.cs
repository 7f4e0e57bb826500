/*
 * Holds Unity layer names as string constants, so that code can refer to layers without repeating
 * literals. Each value must match a layer name in the project settings; the first five are Unity's
 * built-in layers.
 */
namespace PocketShooter {
	public class Layers
	{
		public const string DEFAULT						= "Default";
		public const string TRANSPARENT_FX				= "TransparentFX";
		/// <summary>
		/// The space is part of Unity's built-in layer name and must stay.
		/// </summary>
		public const string IGNORE_RAYCAST				= "Ignore Raycast";
		public const string WATER						= "Water";
		public const string UI							= "UI";
		public const string TERRAIN						= "Terrain";
		public const string BUILDING					= "Building";
		public const string WAYPOINT_PLAYER				= "WaypointPlayer";
		public const string WAYPOINT_ENEMY				= "WaypointEnemy";
		public const string PLAYER						= "Player";
		public const string PERIMETERS					= "Perimeters";
		public const string ENEMY						= "Enemy";
		public const string BULLET_ENEMY				= "BulletEnemy";
		public const string BULLET_PLAYER				= "BulletPlayer";
		public const string DECORATION					= "Decoration";
		public const string ROAD						= "Road";
		public const string OBSTACLE					= "Obstacle";
		public const string EXIT						= "Exit";
		public const string WAYPOINT_NPC				= "WaypointNPC";
		public const string AIR_STRIKE					= "AirStrike";
		public const string BUILDING_TOP				= "BuildingTop";
		public const string PLAYER_TRIGGER				= "PlayerTrigger";
	}
}
