/*
 * Floating damage-style text that drifts up, fades and returns itself to the text pool. Init must
 * run on each spawn: it resets the lifetime, picks a random sideways offset, finds the TextMeshPro
 * on the object or its first child (inactive ones included), and applies size, color and outline.
 * Update moves and fades the text each frame. LateUpdate keeps it turned like the main camera
 * while it is alive.
 */
using UnityEngine;

namespace PocketShooter
{
	public class RiseAndFadeText : MonoBehaviour
	{
		public float RiseSpeed = 2.5f;
		public float FadeRate = 6.0f;
		public float YOffset;
		public float XOffsetMax =0.7f;
		public bool ShouldRiseAndFade = true;
		public bool ShouldRotate = true;

		private float _yDelta;
		private float _xDelta;
		private float _lifetime;
		private Vector3 _initialPosition;
		private TMPro.TextMeshPro _text;
		public  TMPro.TextMeshPro Text { get { return _text;}}
		

		public float Size = 6.0f;
		public Color32 OutlineColor = Color.black;
		public float OutlineWidth = 0.6f;

		public bool CodeCanOverwriteColor;

		public void Init( Vector3 initialPosition, string text, Color32 color )
		{
			// The lifetime falls by FadeRate per second, so with the default 6 the text lasts
			// 1.5/6 = 0.25 seconds.
			_lifetime = 1.5f;
			_initialPosition = initialPosition;
			_yDelta = YOffset;
			// The x offset is chosen once per spawn between −XOffsetMax and XOffsetMax, so
			// overlapping texts spread apart.
			_xDelta =  Random.Range( -XOffsetMax, XOffsetMax );

			_text = gameObject.GetComponent<TMPro.TextMeshPro>();
			if (_text == null)
			{
				var texts = gameObject.GetComponentsInChildren<TMPro.TextMeshPro>(true);
				PSAssert.Validate( texts.Length > 0, "no TextMeshPro component found" );
				_text = texts[0];
			}
			_text.text = text; 
			_text.fontSize = Size;
			// The passed color is used only when CodeCanOverwriteColor is set. Otherwise the
			// prefab's own color is kept.
			if (CodeCanOverwriteColor)
				_text.color = color;
			_text.outlineColor = OutlineColor;
			_text.outlineWidth = OutlineWidth;

			_text.gameObject.transform.position = new Vector3( _initialPosition.x, _initialPosition.y, _initialPosition.z );
		}

		// -------
		// PRIVATE

		private void Update()
		{
			float deltaTime = Time.smoothDeltaTime;
			_lifetime -= FadeRate * deltaTime;

			if( ShouldRiseAndFade )
			{
				MakeTextRise( deltaTime );
				MakeTextFade();
			}

			// The text is despawned when its lifetime runs out, even when ShouldRiseAndFade is
			// off.
			if( _lifetime < 0 )
			{
				SpawnHelper.Despawn( transform, SpawnHelper.PoolType.Text );
			}
		}

		private void LateUpdate()
		{
			if ( _lifetime > 0 && ShouldRotate && _text != null )
			{
				RotateTowardCamera();
			}
		}

		private void RotateTowardCamera()
		{
			var cameraPosition = Camera.main.transform.position;
			var lookAtPosition = new Vector3( cameraPosition.x, 
                                              cameraPosition.y - _text.gameObject.transform.position.y, 
			                                  cameraPosition.z );

			_text.gameObject.transform.LookAt( lookAtPosition );

			// use main camera as horizontal reference
            // avoids text being horizontal when camera is angled
			_text.gameObject.transform.rotation = Camera.main.transform.rotation;
		}

		private void MakeTextRise( float deltaTime )
		{
			// The position is set before _yDelta grows, so the first frame shows the text at
			// exactly YOffset above the start.
			_text.gameObject.transform.position = new Vector3(	_initialPosition.x + _xDelta, 
			                                                   	_initialPosition.y + _yDelta, 
			                                                  	_initialPosition.z );
			_yDelta += RiseSpeed * deltaTime;
		}

		private void MakeTextFade()
		{
			// Fading starts only once lifetime falls to 1.0. From there alpha is lifetime·255, so
			// 0.5 gives 127.
			if( _lifetime > 1.0f )
				return;

			Color32 colorFade = _text.color;
			colorFade.a = ( _lifetime < 0 ) ? (byte)0 : (byte)( _lifetime * 255.0f );
			_text.color = colorFade;
		}
	}
}
