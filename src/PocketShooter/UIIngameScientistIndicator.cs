/*
 * Shows an on-screen marker for the scientist while it is out of view. Init must be called once
 * with the scientist's transform, because Update asserts that it ran. Init caches the screen
 * bounds, hides the marker, and subscribes to damage events that make Flash blink. Each frame the
 * scientist's position is projected to the screen. When the scientist is off-screen or behind the
 * camera, the marker is placed from that point within the cached bounds, and the arrow is turned
 * toward it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter {
    public partial class UIIngameScientistIndicator : MonoBehaviour {
        /// <summary>
        /// Height added to the scientist's position before projecting; zero uses the scientist's
        /// pivot as it is.
        /// </summary>
        private const float OVERHEAD_DISPLACEMENT_Y = 0f;
        
        public UIIngameScientistIndicatorArrowRotate Arrow;
        public UIIngameScientistIndicatorFlashControl Flash;

        public RectTransform Container;
        public RectTransform Indicator;

        private Transform _scientist;
        
        private Vector2 _screenCentre;
        private Vector2 _min;
        private Vector2 _max;
        
        /// <summary>
        /// Blocks a second Init and decides whether OnDisable has a listener to remove.
        /// </summary>
        private bool _initialized;
        
       
        void OnValidate () {
            PSAssert.IsNotNull(Arrow);
            PSAssert.IsNotNull(Flash);
            PSAssert.IsNotNull(Container);
            PSAssert.IsNotNull(Indicator);
        }

        public void Init (Transform scientist){
            PSAssert.Validate(!_initialized, "has already been initialized");
            PSAssert.Validate(scientist != null, "scientist is null");
            
            CacheBoundaries();
            
            Indicator.gameObject.SetActive(false);
            
            _scientist = scientist;
            
            _initialized = true;

            EventMessenger.AddListener<ScientistDamaged>(OnScientistDamaged);

            Flash.enabled = false;
        }
        
        void CacheBoundaries (){
            var canvasScaler = GetComponentInParent<CanvasScaler>();
            float scaling = 1.0f;

            if (canvasScaler != null) {
                // Converts canvas reference units to pixels using the width; e.g. a screen 1920
                // wide with a reference width of 1280 gives 1.5, so a 20-unit margin becomes 30
                // pixels.
                scaling = Screen.width / canvasScaler.referenceResolution.x;
            }

            _screenCentre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            _min = new Vector2(Container.offsetMin.x * scaling, Container.offsetMin.y * scaling);
            // Abs treats the right and top offsets as margin distances whatever their sign, and
            // subtracts them from the screen size.
            _max = new Vector2(Screen.width - Mathf.Abs(Container.offsetMax.x) * scaling, Screen.height - Mathf.Abs(Container.offsetMax.y) * scaling);
        }
        
        void OnDisable (){
            if(_initialized){
                EventMessenger.RemoveListener<ScientistDamaged>(OnScientistDamaged);
            }
        }

        void Update (){
            PSAssert.Validate(_initialized, "OutOfFrameIndicatorControl must be initialized before use");

            Vector3 target = _scientist.position;
            target.y = target.y + OVERHEAD_DISPLACEMENT_Y;

            // Uses Camera.main every frame. The z value is the depth in front of the camera and is
            // negative behind it.
            Vector3 positionOnScreen = Camera.main.WorldToScreenPoint(target);

            if(TargetInFrame(positionOnScreen)){
                Indicator.gameObject.SetActive(false);
            }else{
                Indicator.gameObject.SetActive(true);
                
                PositionIndicator(positionOnScreen);
            }
        }
        
        /// <summary>
        /// Edge pixels count as out of frame, and so does a target behind the camera.
        /// </summary>
        bool TargetInFrame (Vector3 screenPosition){
            return screenPosition.z > 0 &&
                 screenPosition.x > 0 && 
                 screenPosition.x < Screen.width &&
                 screenPosition.y > 0 &&
                 screenPosition.y < Screen.height;
        }
        
        void PositionIndicator (Vector3 targetScreenPosition){
            /*
                 * If the vector is behind the camera, the screenspace vector will be inverted.
                 * So to adjust for positions behind the camera you have to subtract the screenspace vector from the center.
                 * Otherwise add them.
                 */ 
            Vector2 targetOnScreenVector;

            if (targetScreenPosition.z > 0) {
                targetOnScreenVector = new Vector2(targetScreenPosition.x - _screenCentre.x, targetScreenPosition.y - _screenCentre.y);
            }else{
                // Behind the camera the projected x and y come out mirrored, so the offset from
                // the centre is negated. E.g. centre (960,540) and a projected point (1200,540)
                // with z below 0 give offset (-240,0), which points left.
                targetOnScreenVector = new Vector2(_screenCentre.x - targetScreenPosition.x, _screenCentre.y - targetScreenPosition.y);
            }
            
            Vector2 posOnScreen = _screenCentre + targetOnScreenVector;

            Clamp(ref posOnScreen, _min, _max);

            Indicator.position = posOnScreen;
            
            // Measure the transition and determine the angle of rotation the indicator needs to take on.
            float angle;
            // Vector2.Angle is unsigned (0 to 180), so the sign comes from which half of the
            // screen the marker is on. The left half gives a positive, counter-clockwise turn and
            // the right half a negative one; e.g. an offset straight to the right gives 90, which
            // becomes -90.
            if (posOnScreen.x < _screenCentre.x) {
                angle = Vector2.Angle(targetOnScreenVector, Vector2.up);
            } else {
                angle = Vector2.Angle(targetOnScreenVector, Vector2.up) * -1f;
            }

            ArrowRotate(angle);
        }

        /// <summary>
        /// Each damage event calls Flash, which starts a new flash or brightens one already
        /// running.
        /// </summary>
        void OnScientistDamaged (ScientistDamaged e){
            if(Flash != null){
                Flash.Flash();
            }
        }

        private void ArrowRotate (float angle)
        {
            if(Arrow != null){
                Arrow.RotateTo(angle);
            }
        }
    }
}
