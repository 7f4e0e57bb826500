/*
 * Describes what an AI agent knows about its surroundings: player, scientist and camera-path
 * transforms, plus a cached waypoint list. Reading Waypoints while Dirty is set calls Update.
 * Update looks up the AI's MovementData once and gathers the waypoints whose colliders lie within
 * movement range on the waypoints layer. It then clears Dirty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PocketShooter
{
	////
	// WorldState
	// ==========
	public class AIEnvironment
	{
		/// <summary>
		/// Starts false and _waypoints starts null, so Dirty must be set before the first Waypoints
		/// read to get a list.
		/// </summary>
		public bool						Dirty;

		private MovementData			_movementData;
		private List<Waypoint>			_waypoints;

	    public List<Waypoint> Waypoints
		{
			get
			{
				if (Dirty)
					Update();
				return _waypoints;
			}
		}

		public Transform Player         { get; set; }
        public Transform Scientist      { get; set; }

        public AI AI 					{ get; internal set; }

        public void Update()
		{
			EnsureMovementData();
			UpdateWaypoints();
			Dirty = false;
		}

		private void EnsureMovementData()
		{
			if (_movementData == null)
				_movementData = AI.GetComponent<MovementData>();
		}

		private void UpdateWaypoints()
		{
			// AI must be assigned before the first Update, because both the MovementData lookup
			// and the sphere centre come from it.
			var colliders = new List<Collider>(Physics.OverlapSphere(AI.transform.position, _movementData.MovableDefinition.RangeMovement(), (int) _movementData.WaypointsLayer));
			_waypoints = colliders.Select(x => x.transform.GetComponent<Waypoint>()).ToList();
			var all_waypoints = GameObjectHelper.FindObjectsOfType<Waypoint>();
			all_waypoints.ForEach(wp => wp.ChangeGizmoColor(false, wp.DefaultColor()));
		}

        public CameraPath PathLeft      { get; set; }
        public CameraPath PathRight     { get; set; }
    }
}
