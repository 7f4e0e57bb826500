/*
 * Each update, until satisfied, checks whether the player is less far along the level path than
 * this AI.
 */
using UnityEngine;

namespace PocketShooter
{
	[System.Serializable]
	public class PlayerInFrontCondition : Condition
	{
		private const bool _ignoreNormalise = false;
		private const int _accuracy = 4;

		public override void Update()
		{
			// Once true it is not re-evaluated, so the result latches.
			if(Satisfied)
				return;

			var left = AI.Environment.PathLeft;
			var right = AI.Environment.PathRight;

			// Without both path edges it compares raw world z, counting a smaller player z as in
			// front.
			if(left == null || right == null)
			{
				PSDebug.Log("using z fallback");
				Satisfied = AI.Environment.Player.position.z < AI.transform.position.z;
				return;
			}

			var playerLeftZ = left.GetNearestPoint(AI.Environment.Player.position, _ignoreNormalise, _accuracy);
			var playerRightZ = right.GetNearestPoint(AI.Environment.Player.position, _ignoreNormalise, _accuracy);
			var aiLeftZ = left.GetNearestPoint(AI.transform.position, _ignoreNormalise, _accuracy);
			var aiRightZ = right.GetNearestPoint(AI.transform.position, _ignoreNormalise, _accuracy);

			// Averaging the nearest points on both edges gives one path position; 10 and 12 give
			// 11, and the player is in front when that is below the AI's value.
			var playerPathZ = (0.5f * (playerLeftZ + playerRightZ));
			var aiPathZ = (0.5f * (aiLeftZ + aiRightZ));
			Satisfied = playerPathZ < aiPathZ;
		}
	}
}
