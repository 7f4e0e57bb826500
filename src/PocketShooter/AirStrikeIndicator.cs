/*
 * Spins the marker about its local up axis at 150 degrees per second.
 */
using UnityEngine;

namespace PocketShooter {

	public class AirStrikeIndicator : MonoBehaviour {
		
		private void Update(){
			transform.Rotate( Vector3.up, 150 * Time.deltaTime );
		}
	}
}
