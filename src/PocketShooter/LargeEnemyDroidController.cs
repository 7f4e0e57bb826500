/*
 * Subclass of PlayerControllerGeneric with its own animation table and the inherited spine
 * look-at. The table keeps nine of the base's fourteen entries (no Jump, Revive, Unsheathe,
 * Accomplished or AirStrike) and adds Enraged. It has the same ten entries as the other
 * large-enemy controllers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
	public class LargeEnemyDroidController : PlayerControllerGeneric 
	{
		public override Dictionary<Enum, Type> AnimationMapping
		{ 
			get 
			{ 
				// Each read allocates and fills a new dictionary. Keys must stay unique, because
				// Dictionary.Add throws ArgumentException on a repeat.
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
