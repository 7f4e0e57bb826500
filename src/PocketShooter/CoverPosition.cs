/*
 * Holds editor-set data for a cover spot: hidden asset and folder names, player and enemy waypoint
 * objects, and a size with a box flag.
 */
using UnityEngine;

namespace PocketShooter
{
    public class CoverPosition : LevelItemAbstract
    {
        [HideInInspector]
        public string AssetName;
        [HideInInspector]
        public string FolderName;
        public GameObject WaypointPlayer;
        public GameObject WaypointEnemy;
        public Vector3 Size;
        public bool UseBox;
    }
}
