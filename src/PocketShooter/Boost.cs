/*
 * Abstract boost with a usability check, an action and a display name.
 */
using UnityEngine;

namespace PocketShooter {

	public abstract class Boost : MonoBehaviour
	{
		public abstract bool IsUsable();
		public abstract void Execute();
		public abstract string GetName();
	}
}
