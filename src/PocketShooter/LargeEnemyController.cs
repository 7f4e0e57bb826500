/*
 * Subclass of PlayerControllerGeneric that keeps its spine look-at but overrides the animation
 * table. Against the base, the table loses Jump, Revive, Unsheathe, Accomplished and AirStrike and
 * gains Enraged. The entries match those of the bionic and droid large-enemy controllers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
	public class LargeEnemyController : PlayerControllerGeneric 
	{
		
		public override Dictionary<Enum, Type> AnimationMapping
		{ 
			get 
			{ 
				// Built fresh on each get, so editing a returned table never affects the next
				// read. A repeated key in Add would throw ArgumentException.
				Dictionary<Enum, Type> animationMapping = new Dictionary<Enum, Type>();	
			 
				animationMapping.Add(AnimationType.Aim, typeof(AimAnimationGeneric));
				animationMapping.Add(AnimationType.Cover, typeof(CoverAnimation));
				animationMapping.Add(AnimationType.Die, typeof(DieAnimation));
				animationMapping.Add(AnimationType.Fire, typeof(FireAnimation));
				animationMapping.Add(AnimationType.GetHit, typeof(GetHitAnimation));
				animationMapping.Add(AnimationType.Idle, typeof(IdleAnimation));
				animationMapping.Add(AnimationType.Melee, typeof(MeleeAnimation));
				animationMapping.Add(AnimationType.Reload, typeof(ReloadAnimation));
				animationMapping.Add(AnimationType.Run, typeof(RunAnimation));
				animationMapping.Add(AnimationType.Enraged, typeof(EnragedAnimation));
				
				return animationMapping; 
			} 
		}
	}
}
