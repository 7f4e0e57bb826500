/*
 * Empty component with no fields or methods; attaching it adds no behaviour.
 */
using UnityEngine;

namespace PocketShooter {
	public class IngameDropConfig : MonoBehaviour {

	}
}
