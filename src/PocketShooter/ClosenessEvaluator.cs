/*
 * Scores each waypoint by how close it is to a target: the closest distance divided by its own
 * distance. With a closest of 2, a waypoint at 8 scores 0.25 and the nearest scores 1.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
	////
	// Compute the Interest Value of Waypoints
	// =======================================
	public class ClosenessEvaluator : WaypointEvaluator
	{
		/// <summary>
		/// Writes interest by index without resizing it, so it must hold at least waypoints.Count
		/// entries. An empty list leaves it untouched.
		/// </summary>
		public void UpdateInterestList(List<Waypoint> waypoints, Vector3 target, ref float[] interest)
		{
			var distances = new float[waypoints.Count];

			// Get closest and farthest distances
			var closest = float.MaxValue;
			for (var i = 0; i < waypoints.Count; i++)
			{
				var distance = Vector3.Distance(waypoints[i].transform.position, target);

				if (closest > distance)
					closest = distance;

				distances[i] = distance;
			}

			// Compute interest
			for (var i = 0; i < waypoints.Count; i++)
				if (Mathf.Abs(distances[i]) < 0.1f)
					interest[i] = 1.0f;
				else
					interest[i] = closest/distances[i];
		}
	}
}
