/*
 * Follows a target from a fixed height and distance behind it, easing first toward the target's
 * current waypoint and then toward the target itself. It aims at a point on the x = 0 line ahead
 * of the camera. Init must run before the component is disabled, because OnDisable removes the
 * movement and health event handlers that Init adds.
 */
using UnityEngine;

namespace PocketShooter {
	
	public class CameraStraight : AbstractCamera {

		public float LookAtY = 0f;
		public float LookAtZ = 0f;

		private Transform _transform;
		private Transform _waypoint;
		private HealthData _healthData;
		private MovementData _movementData;

		public override void Init(Transform target)
		{
			base.Init(target);
			_transform = transform;
			_movementData = Target.GetComponent<MovementData>();
			_movementData.OnTargetChanged += OnTargetChanged;
			_healthData = Target.GetComponent<HealthData>();
			_healthData.OnDeath += OnDeath;
			_healthData.OnRevive += OnRevive;
		}

		private void OnDisable()
		{
			_movementData.OnTargetChanged -= OnTargetChanged;
			_healthData.OnDeath -= OnDeath;
			_healthData.OnRevive -= OnRevive;
		}

		private void LateUpdate()
		{ 
			if(_waypoint == null) _waypoint = Target;
			
			Vector3 waypointPos = _waypoint.position;
			waypointPos.y = PositionY;
			waypointPos.z = waypointPos.z-PositionZ;
			waypointPos = Vector3.Lerp(_transform.position, waypointPos, Time.smoothDeltaTime * 1f);
			
			Vector3 targetPos = Target.position;
			targetPos.y = PositionY;
			targetPos.z = targetPos.z-PositionZ;
			
			// With smoothDeltaTime 0.02 the two blends use factors 0.02 and 0.05, so the camera
			// creeps toward the waypoint and pulls harder toward the target.
			Vector3 finalPos = Vector3.Lerp(waypointPos, targetPos, Time.smoothDeltaTime * 2.5f);
			_transform.position = finalPos;
			
			double strength;
			Vector3 v = _transform.position;
			strength = Ease.SineEaseIn(Mathf.Abs(v.x)/5.5f, 0f, 1, 1);

			waypointPos.x = 0;
			waypointPos.y = LookAtY;
			waypointPos.z = _transform.position.z + LookAtZ - (float)strength;
			
			_transform.LookAt(waypointPos); 
		}
		
		private void OnTargetChanged(Transform target, bool shouldLookWhereGoing)
		{
			_waypoint = target;
		}
		
		private void OnDeath()
		{
			// Moves the camera one unit further back and up while the target is dead; OnRevive
			// undoes this.
			PositionZ ++;
			PositionY ++;
		}
		
		private void OnRevive()
		{
			PositionZ --;
			PositionY --;
		}
	}
}
