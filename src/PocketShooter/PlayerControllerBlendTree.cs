/*
 * Unit controller whose animation table has the same fourteen keys as PlayerControllerGeneric's.
 * The one difference is that Aim maps to AimAnimationBlendTree instead of AimAnimationGeneric. It
 * derives from UnitController directly, so it has none of the generic controller's spine look-at
 * code.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PocketShooter
{
	public class PlayerControllerBlendTree : UnitController
	{
		public override Dictionary<System.Enum, System.Type> AnimationMapping
		{ 
			get 
			{ 
				// Rebuilt on every get, so a caller changing the returned table does not change
				// later reads. Adding a key twice would throw ArgumentException.
				Dictionary<System.Enum, System.Type> animationMapping = new Dictionary<System.Enum, System.Type>();
				
				// This Aim entry is the only one that differs from the generic controller's
				// mapping.
				animationMapping.Add(AnimationType.Aim, typeof(AimAnimationBlendTree));
				animationMapping.Add(AnimationType.Cover, typeof(CoverAnimation));
				animationMapping.Add(AnimationType.Die, typeof(DieAnimation));
				animationMapping.Add(AnimationType.Fire, typeof(FireAnimation));
				animationMapping.Add(AnimationType.GetHit, typeof(GetHitAnimation));
				animationMapping.Add(AnimationType.Idle, typeof(IdleAnimation));
				animationMapping.Add(AnimationType.Jump, typeof(JumpAnimation));
				animationMapping.Add(AnimationType.Melee, typeof(MeleeAnimation));
				animationMapping.Add(AnimationType.Reload, typeof(ReloadAnimation));
				animationMapping.Add(AnimationType.Revive, typeof(ReviveAnimation));
				animationMapping.Add(AnimationType.Run, typeof(RunAnimation));
				animationMapping.Add(AnimationType.Unsheathe, typeof(UnsheateAnimation));
				animationMapping.Add(AnimationType.Accomplished, typeof(AccomplishedAnimation));
				animationMapping.Add(AnimationType.AirStrike, typeof(AirStrikeAnimation));
				
				return animationMapping; 
			} 
		}

	}
}
