/*
 * Subclass of PlayerControllerGeneric that keeps its spine look-at but narrows the animation table
 * to nine entries. It lacks Jump, Revive, Unsheathe, Accomplished and AirStrike, and, unlike the
 * large-enemy controllers, Enraged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
	public class SmallEnemyBionicController : PlayerControllerGeneric 
	{
		public override Dictionary<Enum, Type> AnimationMapping
		{ 
			get 
			{ 
				// A new dictionary is created per read, so callers get independent tables.
				// Duplicate keys would make Add throw ArgumentException.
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
				
				return animationMapping; 
			} 
		}
	}
}
