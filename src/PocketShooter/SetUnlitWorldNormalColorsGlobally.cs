using UnityEngine;

namespace PocketShooter {
	/// <summary>
	/// Purpose:	Update the shaders of the UnlitWorldNormalColors materials on the other objects.
	/// Instructions:	Attach this script on an object with MeshRenderer to change the Shader Colors of the Gradient stage shaders.
	/// Usage:	Switch the colors of the shader with the associated object with it.  This is utilized by the Map
	///			in Gradient Mode to switch the tints and color of the map when playing: Castle, Temple and Forest.
	/// Output:	The Stage Gradient elements will change colors to either toe specified colors for: the Asset, all Stages, or the Trigger.
	/// </summary>
	public class SetUnlitWorldNormalColorsGlobally : MonoBehaviour {
		public enum Mode {
			Global,
			Specific,
			Triggered
		}

		public Mode setMode;
		public Color DownwardColor = Color.grey;
		public Color UpwardColor = Color.grey;

		static string FX_DOWNWARD_COLOR = "_DownwardColor";
		static string FX_UPWARD_COLOR = "_UpwardColor";

		/// <summary>
		/// Start of the lifecycle.  Depending on the configuration (Set Up on the Inspector).
		/// Look at the configuration and see how it is applying it's changes.
		/// Global - Elements in the scene are updated.
		/// Specific - Assets of the individual gameobject are updated instead of the elements.
		/// Triggered - Requires a Player entering the trigger to update the elements.
		/// </summary>
		private void OnEnable () {

			// Global writes shader-wide values, reaching every material that does not set these
			// properties itself.
			if (setMode == Mode.Global) {
				SwitchGlobalColors();
			} else if (setMode == Mode.Specific) {
				// Specific uses renderer.material, which gives each renderer its own material
				// copy, so only these children change.
				MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
				foreach (MeshRenderer renderer in meshRenderers) {
					renderer.material.SetColor(FX_DOWNWARD_COLOR, DownwardColor);
					renderer.material.SetColor(FX_UPWARD_COLOR, UpwardColor);
				}
			}
		}

		/// <summary>
		/// Global version of the override the shader colors.
		/// </summary>
		private void SwitchGlobalColors() {
			Shader.SetGlobalColor(FX_DOWNWARD_COLOR, DownwardColor);
			Shader.SetGlobalColor(FX_UPWARD_COLOR, UpwardColor);
		}

		/// <summary>
		/// 	If the gameobject has a player, then if it is in Triggered mode it will apply the colors to the scene elements.
		/// </summary>
		/// <param name="other">Contains the Collider</param>
		private void OnTriggerEnter(Collider other) {
			// The Player is searched on the entering collider's object and its children only, not
			// its parents.
			Player player = other.gameObject.GetComponentInChildren<Player>();
			// Only Triggered mode reacts to entry; the colors stay global and remain after the
			// player leaves.
			if (setMode == Mode.Triggered && player != null) {
				SwitchGlobalColors();
			}
		}
	}
}
