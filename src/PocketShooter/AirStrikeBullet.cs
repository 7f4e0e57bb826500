/*
 * Drives a pooled air strike rocket. Init aims it at the target and sends it in a straight line at
 * 30 units per second with gravity off. On its first collision, or once it drops below y = 0, it
 * deals splash damage within 4 units and spawns an explosion. It then returns itself to the pool
 * and destroys its marker.
 */
using UnityEngine;

namespace PocketShooter {
	public class AirStrikeBullet : MonoBehaviour {

		private const float RADIUS_EXPLOSION = 4f;
		private const float SPEED = 30f;
		private ParticleSystem _particleSystem;
		private int _damage;
		private GameObject _indicator;

		private void Awake()
		{
			_particleSystem = transform.GetComponentInChildren<ParticleSystem>();
			PSAssert.IsNotNull(_particleSystem);
		}
		
		public void Init(Transform target, GameObject indicator, int damage)
		{
			PSAssert.Validate(target != null, "invalid transform param");
			PSAssert.Validate(indicator != null, "invalid game object param");
			
			_indicator = indicator;
			_damage = damage;
			transform.forward = target.transform.position - transform.position;
			rigidbody.useGravity = false;
			transform.rigidbody.velocity = transform.forward * SPEED;
		}
		
		private void LateUpdate()
		{
			// Falling below ground counts as an impact even if no collider was hit; the collision
			// argument is never read, so null is accepted.
			if(transform.position.y < 0.0f)
			{
				OnCollisionEnter(null);
			}
		}

		private void OnCollisionEnter(Collision collision)
		{
			DealSplashDamage(_damage);
			EffectFactory.SpawnEffect("rocketExplosion", transform.position, default(Quaternion), true, 1f, null, SpawnHelper.PoolType.Default, false);
			// Drops leftover trail particles before the object goes back to the pool for reuse.
			_particleSystem.Clear();
			SpawnHelper.Despawn(transform, SpawnHelper.PoolType.Default);
			Destroy(_indicator);
		}

		private void DealSplashDamage(int damage)
		{
			Collider[] hit = Physics.OverlapSphere(transform.position, RADIUS_EXPLOSION, LayerMaskUtil.ENEMY);
			foreach(Collider hitCollider in hit)
			{
				Enemy enemy = hitCollider.transform.GetComponent<Enemy>();
				PSAssert.Validate(enemy != null, "trying to damage something on enemy layer that has no enemy component");
				
				// Friendly units that sit on the enemy layer are skipped and take no damage.
				if(enemy.EnemyDefinition.IsFriendly())
				{
					continue;
				}
				
				HealthData healthData = hitCollider.transform.GetComponent<HealthData>();
				if(healthData == null)
				{
					PSAssert.Validate(false, "trying to damage a unit without health data");
					continue;
				}

				healthData.TakeDamage(damage, new ShotInfo() { BurstID = ShotInfo.DEFAULT_BURST_ID, HitLocation = transform.position });
			}
		}
	}
}
