using UnityEngine;
using System;
using System.Collections.Generic;

namespace PocketShooter {
	public class TeleporterController : PlayerControllerGeneric
	{
		public bool EnableBillboard {get;set;}

		public override Dictionary<Enum, Type> AnimationMapping {
			get {
				Dictionary<Enum, Type> dictionary = new Dictionary<Enum, Type>();
				dictionary.Add(AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add(AnimationType.Teleport, typeof(TeleportAnimation));
				dictionary.Add(AnimationType.Aim, typeof(AimAnimationGeneric));
				dictionary.Add(AnimationType.Fire, typeof(FireAnimation));
				dictionary.Add (AnimationType.Reload, typeof(ReloadAnimation));
				dictionary.Add (AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add(AnimationType.GetHit, typeof(GetHitAnimation));
				dictionary.Add(AnimationType.Die, typeof(DieAnimation));
				return dictionary;
			}
		}

		private Transform _player;
		private Transform _transform;
		
		private void Start()
		{
			EnableBillboard = true;
			Enemy enemy = GetComponent<Enemy>();
			// Update reads _player, which is set only here.
			_player = enemy.AI.Environment.Player;
			_transform = transform;
		}

		private void Update() 
		{
			if(EnableBillboard)
			{
				Vector3 toPlayer = _player.position - _transform.position;
				// Zeroing the height keeps the facing level, so the unit never pitches up or down
				// toward the player.
				toPlayer.y = 0;
		        _transform.rotation = Quaternion.LookRotation(toPlayer);
			}
		}

		protected override void OnDeath ()
		{
			// Billboarding stops first, so the death animation plays without being turned.
			EnableBillboard = false;
			base.OnDeath ();
		}
	}
}
