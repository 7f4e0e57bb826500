/*
 * Subclass of PlayerControllerGeneric that keeps its spine look-at but swaps in a smaller
 * animation table. Compared with the base table, it drops Jump, Revive, Unsheathe, Accomplished
 * and AirStrike and adds Enraged. Its table is the same as the other large-enemy controllers'.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
	public class LargeEnemyBionicController : PlayerControllerGeneric 
	{
		
		public override Dictionary<Enum, Type> AnimationMapping
		{ 
			get 
			{ 
				// A new dictionary is built on every read, so callers never share one. Each
				// AnimationType key may be added only once; Dictionary.Add throws
				// ArgumentException on a duplicate.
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
