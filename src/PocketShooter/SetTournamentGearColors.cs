/*
 * Pushes inspector-set colors, strengths, tiling and a pattern texture into the shared material of
 * the first renderer found on this object or its children, and skips objects that have a Ghost
 * parent. BindShaderProperties caches property IDs that OnEnable, Update and OnApplicationQuit all
 * write through. Update and OnApplicationQuit act only after OnEnable has found a renderer with a
 * shared material. Because sharedMaterial is the material asset itself, every renderer using it
 * shows the change. On quit, a fixed set of values is written back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PocketShooter {

	/// <remarks>
	/// Purpose:	Change the colors of the Controller Gear in the lobby between certain colors.
	/// Instructions:	Attach this script to the components listed in the List of Components that needs to changed.
	/// Usage:	Script will apply the color selections set on the inspector to the associated components Default Mask attribute.
	/// Output:	Modified components - mostly in the form of colors being changed which demonstrate the equip feature.
	/// </remarks>
	public class SetTournamentGearColors : MonoBehaviour {
		public Texture2D patternTexture;
		public Color chromeColor = Color.gray;
		public Color coatColor = Color.cyan;
	    public Color illumColor = Color.yellow;
	    public Color cubemapColor = Color.white;
		public float chromeCubemapStrength = 1f;
		public float coatingCubemapStrength = 0.5f;
		public float illumStrength = 2;
		public float illumPulseFactor = 1;
		public float illumPulseTime = 5;
		public float illumPulseDirection = 0.1f;
		public float patternTiling = 2;
		public bool debugInUpdate;
		
		/// <summary>
		/// Cached Shader.PropertyToID results, filled by BindShaderProperties; until then they stay
		/// 0.
		/// </summary>
		private int _cubemapBlend;
		private int _cubemapBlend2;
		private int _illumStrength;
		private int _chromeColor;
		private int _illumColor;
		private int _illumPulseTime;
		private int _illumPulseFactor;
		private int _illumPulseDirection;
		private int _cubemapColor;
		private int _coatColor;
		private int _tileSize;
		private int _tileable;

		/// <summary>
		/// Stays null if OnEnable returned early, which makes Update and OnApplicationQuit do
		/// nothing.
		/// </summary>
		private Renderer m_renderer;

		private void OnEnable () {
			// GetComponentInParent also checks this object itself, so a Ghost here or on any
			// ancestor stops the setup.
			if (GetComponentInParent<Ghost>() != null) {
				PSDebug.Log("not applying to ghost");
				return;
			}
			// Takes only the first Renderer found, searching this object before its children;
			// other child renderers get the values only if they share the same material.
			m_renderer = GetComponentInChildren<Renderer> ();
			if ( m_renderer == null || m_renderer.sharedMaterial == null) {
				PSDebug.LogError("no renderer or shared material found");
				return;
			}

			// Must run before the writes below, since the ID fields are still 0 until it does.
			BindShaderProperties();
			m_renderer.sharedMaterial.SetFloat(_cubemapBlend, chromeCubemapStrength);
			m_renderer.sharedMaterial.SetFloat(_cubemapBlend2, coatingCubemapStrength);
			m_renderer.sharedMaterial.SetFloat(_illumStrength, illumStrength);
			m_renderer.sharedMaterial.SetFloat(_illumPulseTime, illumPulseTime);
			m_renderer.sharedMaterial.SetFloat(_illumPulseFactor, illumPulseFactor);
			m_renderer.sharedMaterial.SetFloat(_illumPulseDirection, illumPulseDirection);
			m_renderer.sharedMaterial.SetColor(_chromeColor, chromeColor);
			m_renderer.sharedMaterial.SetColor(_illumColor, illumColor);
			m_renderer.sharedMaterial.SetColor(_cubemapColor, cubemapColor);
			m_renderer.sharedMaterial.SetColor(_coatColor, coatColor);
			m_renderer.sharedMaterial.SetFloat(_tileSize, patternTiling);
			m_renderer.sharedMaterial.SetTexture(_tileable, patternTexture);
		}

		private void BindShaderProperties () {
			_cubemapBlend = Shader.PropertyToID("_CubemapBlend");
			_cubemapBlend2 = Shader.PropertyToID("_CubemapBlend2");
			_illumStrength = Shader.PropertyToID("_IllumStrength");
			_illumColor = Shader.PropertyToID("_IllumColor");
			// The pulse-time and pulse-direction fields map to the shader's _ShineSpeed and
			// _ShineRot properties, not to names matching the fields.
			_illumPulseTime = Shader.PropertyToID("_ShineSpeed");
			_illumPulseFactor = Shader.PropertyToID("_IllumPulseFactor");
			_illumPulseDirection = Shader.PropertyToID("_ShineRot");
			_chromeColor = Shader.PropertyToID("_ChromeColor");
			_cubemapColor = Shader.PropertyToID("_CubemapColor");
			_coatColor = Shader.PropertyToID("_CoatColor");
			_tileSize = Shader.PropertyToID("_TileSize");
			_tileable = Shader.PropertyToID("_Tileable");			
		}

		private void OnApplicationQuit() {			
			if (m_renderer == null || m_renderer.sharedMaterial == null) return;

			// Writes constant values rather than restoring the ones present before OnEnable; tile
			// size and pattern texture are left as last set.
			m_renderer.sharedMaterial.SetFloat(_cubemapBlend, 0.5f);
			m_renderer.sharedMaterial.SetFloat(_cubemapBlend2, 0.5f);
			m_renderer.sharedMaterial.SetFloat(_illumStrength, 1);
			m_renderer.sharedMaterial.SetFloat(_illumPulseTime, 1);
			m_renderer.sharedMaterial.SetFloat(_illumPulseFactor, 0.5f);
			m_renderer.sharedMaterial.SetFloat(_illumPulseDirection, 0.5f);
			m_renderer.sharedMaterial.SetColor(_chromeColor, Color.magenta);
			m_renderer.sharedMaterial.SetColor(_illumColor, Color.cyan);
			m_renderer.sharedMaterial.SetColor(_cubemapColor, Color.magenta);			
			m_renderer.sharedMaterial.SetColor(_coatColor, Color.magenta);			
		}
		
		private void Update() {
			// Re-applies the same values as OnEnable every frame, so inspector edits show while
			// playing.
			if (!debugInUpdate) return;
			if (m_renderer == null || m_renderer.sharedMaterial == null) return;

			m_renderer.sharedMaterial.SetFloat(_cubemapBlend, chromeCubemapStrength);
			m_renderer.sharedMaterial.SetFloat(_cubemapBlend2, coatingCubemapStrength);
			m_renderer.sharedMaterial.SetFloat(_illumStrength, illumStrength);
			m_renderer.sharedMaterial.SetFloat(_illumPulseTime, illumPulseTime);
			m_renderer.sharedMaterial.SetFloat(_illumPulseFactor, illumPulseFactor);
			m_renderer.sharedMaterial.SetFloat(_illumPulseDirection, illumPulseDirection);
			m_renderer.sharedMaterial.SetColor(_chromeColor, chromeColor);
			m_renderer.sharedMaterial.SetColor(_illumColor, illumColor);
			m_renderer.sharedMaterial.SetColor(_cubemapColor, cubemapColor);			
			m_renderer.sharedMaterial.SetColor(_coatColor, coatColor);
			m_renderer.sharedMaterial.SetFloat(_tileSize, patternTiling);
			m_renderer.sharedMaterial.SetTexture(_tileable, patternTexture);
		}

	}
}
