/*
 * Base camera component holding a follow target plus the Y and Z offsets that subclasses position
 * against.
 */
using UnityEngine;

namespace PocketShooter {

	public class AbstractCamera : MonoBehaviour {

		public Transform Target { get; private set; }
		
		public float PositionY = 6f;
		public float PositionZ = 6.5f;
		
		public virtual void Init(Transform target)
		{
			PSAssert.Validate(target != null, "invalid target param");
			
			this.Target = target;
		}
	}
}
