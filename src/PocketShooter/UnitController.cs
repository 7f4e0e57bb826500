/*
 * Unit animator controller that plays hit and death animations from its HealthData events and
 * keeps its capsule collider matched to the current pose. A coroutine started in Awake calls
 * DoUpdateCollider every 0.033 seconds. Each call eases height, radius and centre toward small
 * cover values, jump values, or the sizes given to Init. Until Init runs, those defined sizes are
 * zero, so outside cover the collider eases toward zero size.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace PocketShooter
{
	public class UnitController : AnimatorController
	{
		public Animation DeathAnimation;

		private HealthData _healthData;
		protected CapsuleCollider Collider;
		private float _colliderRadius;
		private float _definedHalfColliderWidth;
		private float _colliderHeight;
		private float _definedColliderHeight;

		protected Vector3 ColliderCenter;

		public IMovableDefinition MovableDefinition { get; private set; }

		public override System.Collections.Generic.Dictionary<System.Enum, System.Type> AnimationMapping {
			get {
				Dictionary<Enum, Type> dictionary = new Dictionary<Enum, Type>();
				dictionary.Add(AnimationType.Aim, typeof(AimAnimation));
				dictionary.Add(AnimationType.Cover, typeof(CoverAnimation));
				dictionary.Add(AnimationType.Die, typeof(DieAnimation));
				dictionary.Add(AnimationType.Fire, typeof(FireAnimation));
				dictionary.Add(AnimationType.GetHit, typeof(GetHitAnimation));
				dictionary.Add(AnimationType.Idle, typeof(IdleAnimation));
				dictionary.Add(AnimationType.Melee, typeof(MeleeAnimation));
				dictionary.Add(AnimationType.Reload, typeof(ReloadAnimation));
				dictionary.Add(AnimationType.Run, typeof(RunAnimation));
				dictionary.Add(AnimationType.Jump, typeof(JumpAnimation));
				dictionary.Add(AnimationType.Revive, typeof(ReviveAnimation));
				dictionary.Add(AnimationType.Unsheathe, typeof(UnsheateAnimation));
				dictionary.Add(AnimationType.Accomplished, typeof(AccomplishedAnimation));
				dictionary.Add(AnimationType.AirStrike, typeof(AirStrikeAnimation));
				return dictionary;
			}
		}

		/// <summary>
		/// The radius comes from half the defined width: a width of 0.8 gives a target radius of
		/// 0.4.
		/// </summary>
		public void Init(IModelDefinition characterDefinition, IMovableDefinition movableDefinition)
		{
			PSAssert.Validate(characterDefinition != null, "invalid character definition param");
			_definedColliderHeight = characterDefinition.ColliderHeight();
			_definedHalfColliderWidth = characterDefinition.ColliderWidth() * 0.5f;
			this.MovableDefinition = movableDefinition;
		}

		protected override void Awake()
		{
			base.Awake();
			_healthData = GetComponent<HealthData>();
			PSAssert.Validate(_healthData != null, "could not get health data component");
			_healthData.OnDamage += OnDamage;
			_healthData.OnDeath += OnDeath;
			
			// The cast requires the object's collider to be a CapsuleCollider; any other collider
			// type throws here.
			Collider = (CapsuleCollider)collider;
			_colliderHeight = Collider.height;
			_colliderRadius = Collider.radius;
			ColliderCenter = Collider.center;
			StartCoroutine(UpdateCollider());
		}

		private void OnDestroy() {
			_healthData.OnDamage -= OnDamage;
			_healthData.OnDeath -= OnDeath;
			StopAllCoroutines();
		}

		protected virtual void OnDeath()
		{
			// Keeps the death animation that Play returns in the public DeathAnimation field.
			DeathAnimation = Play(AnimationType.Die);
		}
		
		protected virtual void OnDamage(float val)
		{
			Play(AnimationType.GetHit);
		}

		protected virtual IEnumerator UpdateCollider() {
			WaitForSeconds wait = new WaitForSeconds(0.033f);
			// The loop ends once the component is disabled; since it is started only in Awake,
			// re-enabling does not restart it.
			while (enabled) {
				DoUpdateCollider();
				yield return wait;
			}
		}

		protected virtual void DoUpdateCollider() {
			// At a 0.033 second frame time the factor is about 0.3, so each update closes roughly
			// 30% of the gap; Mathf.Lerp clamps it to 1 on long frames.
			float lerpFactor = Time.smoothDeltaTime * 9f;
			if (IsStateOrTransition(Animations.States.Base.Cover, 0.5f, -1f)) {
				_colliderHeight = Mathf.Lerp(_colliderHeight, 0.5f, lerpFactor);
				_colliderRadius = Mathf.Lerp(_colliderRadius, 0.5f, lerpFactor);
				MathUtil.LerpTo(ref ColliderCenter.y, _colliderHeight * 0.5f, lerpFactor);
			} else if (IsStateOrTransition(Animations.States.Base.Jump, 1.3f, 0.6f)) {
				_colliderHeight = Mathf.Lerp(_colliderHeight, _definedColliderHeight, lerpFactor);
				_colliderRadius = Mathf.Lerp(_colliderRadius, _definedHalfColliderWidth, lerpFactor);
				MathUtil.LerpTo(ref ColliderCenter.y, 1.8f, lerpFactor);
			} else {
				_colliderHeight = Mathf.Lerp(_colliderHeight, _definedColliderHeight, lerpFactor);
				_colliderRadius = Mathf.Lerp(_colliderRadius, _definedHalfColliderWidth, lerpFactor);
				MathUtil.LerpTo(ref ColliderCenter.y, _colliderHeight * 0.5f, lerpFactor);
			}
			// The values are worked on in fields and written back each step, because the
			// collider's height, radius and centre are properties and the centre is a struct copy.
			Collider.height = _colliderHeight;
			Collider.radius = _colliderRadius;
			Collider.center = ColliderCenter;
		}
	}
}
