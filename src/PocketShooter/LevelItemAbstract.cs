/*
 * Base for level components: it shares the config keys and can drop an item onto the first
 * collider straight below it.
 */
using UnityEngine;

namespace PocketShooter {
	public abstract class LevelItemAbstract : MonoBehaviour {

		public const string KEY_DATA			= "data";
		public const string KEY_ID				= "id";
		
		public void AlignY() {
			RaycastHit hit;

			Vector3 pos = transform.position;
			if (Physics.Raycast(pos, Vector3.down, out hit)) {
				transform.position = hit.point;
			}
		}
	}
}
