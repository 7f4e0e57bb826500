/*
 * Controller with only Cover, Die, GetHit, Idle and Run in its table. It derives straight from
 * UnitController, so it has no aim, fire, melee or reload entries and no spine look-at.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
	public class ScientistController : UnitController 
	{
		public override Dictionary<Enum, Type> AnimationMapping
		{ 
			get 
			{ 
				// Each read builds a new five-entry table; repeating a key in Add would throw
				// ArgumentException.
				Dictionary<Enum, Type> animationMapping = new Dictionary<Enum, Type>();	
				
				animationMapping.Add(AnimationType.Cover, typeof(CoverAnimation));
				animationMapping.Add(AnimationType.Die, typeof(DieAnimation));			 
				animationMapping.Add(AnimationType.GetHit, typeof(GetHitAnimation));
				animationMapping.Add(AnimationType.Idle, typeof(IdleAnimation));
				animationMapping.Add(AnimationType.Run, typeof(RunAnimation));
				
				return animationMapping; 
			} 
		}
	}
}
