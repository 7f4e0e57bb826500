/*
 * Pulses an image's alpha with a small state machine. Flash starts or boosts brightening. Update
 * then raises alpha by DeltaAlpha each frame up to MaxAlpha, and lowers it each frame until
 * MinAlpha is reached, when the image becomes fully transparent and the control goes idle. Steps
 * happen once per frame, so the pulse speed depends on the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter {
    public class UIIngameScientistIndicatorFlashControl : MonoBehaviour {
        private enum States {
            Idle,
            Brightening,
            Dimming
        }
        
        public Image ImageToFlash;
        public float DeltaAlpha;
        public float MinAlpha;
        public float MaxAlpha;
        
        private States _state;

        void OnValidate () {
            PSAssert.IsNotNull(ImageToFlash);
        }

        void Update (){
            switch (_state) {
                case States.Brightening:
                    Brighten();
                    break;
                case States.Dimming:
                    Dim();
                    break;
                
                case States.Idle:
                    break;
            }
        }
        
        void Brighten (){
            Color color = ImageToFlash.color;
            
            color.a = color.a + DeltaAlpha;

            if(color.a >= MaxAlpha){
                _state = States.Dimming;
                
                color.a = MaxAlpha;
            }
            
            ImageToFlash.color = color;
        }
        
        void Dim (){
            Color color = ImageToFlash.color;
            
            color.a = color.a - DeltaAlpha;
            
            if(ImageToFlash.color.a <= MinAlpha){
                _state = States.Idle;
                
                color.a = 0;
            }
            
            ImageToFlash.color = color;
        }

        public void Flash (){
            _state = States.Brightening;

            Color color = ImageToFlash.color;

            // An image that is already visible keeps its alpha and gets one step brighter, so
            // repeated hits don't restart from MinAlpha; a hidden image starts at MinAlpha.
            if(color.a > 0){
                color.a = color.a + DeltaAlpha;
            }else{
                color.a = MinAlpha;
            }

            // If that step goes past the cap, alpha is capped and dimming starts at once; e.g.
            // MaxAlpha 1, DeltaAlpha 0.2 and alpha 0.9 give 1 and Dimming.
            if(color.a > MaxAlpha){
                color.a = MaxAlpha;

                _state = States.Dimming;
            }

            ImageToFlash.color = color;
        }
    }
}
