/*
 * Default unit controller that supplies the full animation table and adds a procedural spine
 * look-at. DoLookatInLateUpdate arms the look-at with a spine, an optional target and a blend
 * weight. After that, LateUpdate, which Unity runs after Update each frame, turns the spine toward
 * the target. ResetLookAt writes back the captured rotation and disarms it. The three methods
 * share the private look-at fields. Arming with a new spine while already armed keeps the first
 * spine's captured rotation, so ResetLookAt belongs in between.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PocketShooter
{
	public class PlayerControllerGeneric : UnitController 
	{
		public override Dictionary<System.Enum, System.Type> AnimationMapping
		{ 
			get 
			{ 
				// Each read builds a new table; Add throws ArgumentException if a key is repeated.
				Dictionary<System.Enum, System.Type> animationMapping = new Dictionary<System.Enum, System.Type>();
				animationMapping.Add(AnimationType.Aim, typeof(AimAnimationGeneric));
				animationMapping.Add(AnimationType.Cover, typeof(CoverAnimation));
				animationMapping.Add(AnimationType.Die, typeof(DieAnimation));
				animationMapping.Add(AnimationType.Fire, typeof(FireAnimation));
				animationMapping.Add(AnimationType.GetHit, typeof(GetHitAnimation));
				animationMapping.Add(AnimationType.Idle, typeof(IdleAnimation));
				animationMapping.Add(AnimationType.Melee, typeof(MeleeAnimation));
				animationMapping.Add(AnimationType.Reload, typeof(ReloadAnimation));
				animationMapping.Add(AnimationType.Run, typeof(RunAnimation));
				animationMapping.Add(AnimationType.Jump, typeof(JumpAnimation));
				animationMapping.Add(AnimationType.Revive, typeof(ReviveAnimation));
				animationMapping.Add(AnimationType.Unsheathe, typeof(UnsheateAnimation));
				animationMapping.Add(AnimationType.Accomplished, typeof(AccomplishedAnimation));
				animationMapping.Add(AnimationType.AirStrike, typeof(AirStrikeAnimation));
				
				return animationMapping; 
			} 
		}

		/// <summary>
		/// True from DoLookatInLateUpdate until ResetLookAt. It gates LateUpdate, the rest-pose
		/// capture and the restore.
		/// </summary>
		private bool _doLookAtInUpdate;
		private Transform _spine = null;
		/// <summary>
		/// Spine rotation captured when the look-at is first armed; ResetLookAt writes it back.
		/// </summary>
		private Quaternion _origSpineRotation;
		/// <summary>
		/// Last rotation LateUpdate left on the spine. With no target, the spine eases back toward
		/// it.
		/// </summary>
		private Quaternion _lastSpineRotation;
		private Transform _target = null;
		/// <summary>
		/// Weight in [0,1] that scales the aim offset from no turn (0) to the full turn toward the
		/// target (1).
		/// </summary>
		private float _interpolateTo = 0.0f;

		/// <summary>
		/// Safe to call every frame to move the target or change the weight. A null target is
		/// accepted and makes LateUpdate hold the last pose instead of aiming.
		/// </summary>
		public void DoLookatInLateUpdate(Transform spine, Transform target, float interpolate)
		{
			// Both checks run before any field changes.
			PSAssert.Validate(spine != null, "invalid spine transform");
			PSAssert.Validate(interpolate >= 0.0f && interpolate <= 1.0f, "invalid interpolation param");

			// Only the first call captures the rest rotation, so repeated calls keep the pose to
			// restore later; it is also the pose held until a target is aimed at.
			if(!_doLookAtInUpdate)
			{
				_origSpineRotation = spine.rotation;
				_lastSpineRotation = spine.rotation;
			}

			_doLookAtInUpdate = true;

			_spine = spine;
			_target=target;
			_interpolateTo = interpolate;
		}
		
		public void ResetLookAt()
		{
			if(_doLookAtInUpdate)
			{
				// Restores only when armed, since _spine is null otherwise.
				_spine.rotation = _origSpineRotation;
			}
			_doLookAtInUpdate = false;

			_spine = null;
			_target = null;
			_interpolateTo = 0.0f;
		}

		/// <summary>
		/// Once per frame, the aim offset is multiplied onto the spine's current rotation, not onto
		/// the stored rest pose.
		/// </summary>
		void LateUpdate()
        {
			if(_doLookAtInUpdate)
			{
				if(_target != null)
				{
                    // rotate around up - horizontal

                    Vector3 direction2D = transform.forward;
                    Vector3 upVector2D = transform.up;
                    Vector3 rightVector = transform.right;

                    // Measured from the unit's root, not from the spine bone.
                    Vector3 direction = _target.position - transform.position;
                    Vector3 direction2DClone = direction;

                    // Dropping y splits the aim into a yaw against the unit's forward and a pitch
                    // between the flat and full directions.
                    direction2DClone.y = 0.0f;
                    direction2DClone.Normalize();

					// Vector3.Angle is unsigned (0 to 180), so the side is taken from the cross
					// product. Example: with forward +Z and a target along +X, cross(Z,X).y is +1,
					// giving +90, a turn to the right.
					float horizontalAngle = Vector3.Angle(direction2D, direction2DClone);
                    if(Vector3.Cross(direction2D, direction2DClone).y < 0.0f)
                    {
                        horizontalAngle *= -1.0f;
                    }

                    // rotate around right - vertical

					float verticalAngle = Vector3.Angle(direction, direction2DClone);
					// A positive angle about the right axis tips forward downward, so a target
					// above gets a negative pitch. Example: direction (0,1,1) gives 45, then -45.
					if (direction.y > 0.0f)
                    {
                        verticalAngle *= -1.0f;
                    }

					Quaternion origRotation = _spine.rotation;
                    // Lerping from identity scales the turn by the weight. Example: a 90 degree
                    // yaw with weight 0.5 yields a 45 degree turn.
                    Quaternion rotation = Quaternion.Lerp(Quaternion.identity, Quaternion.AngleAxis(horizontalAngle, upVector2D) * Quaternion.AngleAxis(verticalAngle, rightVector), _interpolateTo);
					// Pre-multiplying applies the offset in world space, about the unit's own up
					// and right axes.
					_spine.rotation = rotation * origRotation;
					_lastSpineRotation = _spine.rotation;
				}
				else
				{
					// With no target, the spine is pulled toward the last applied rotation, or
					// toward the captured pose if it never aimed. At weight 1 it snaps there
					// fully; at weight 0 it keeps the animated pose.
					_spine.rotation = Quaternion.Lerp(_spine.rotation, _lastSpineRotation, _interpolateTo);	
					_lastSpineRotation = _spine.rotation;
				}
			}
		}
	}
}
