/*
 * Flash notice that shows a collected currency amount. Execute writes the amount into the text and
 * plays the glow effect; when the effect ends, the handler unsubscribes and reports that the
 * notice has gone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter {
    public class UIIngameCoinsCollected : AbstractFlashNotice {
        public Text Amount;

        private UIFXGlowScaleFade _effect;

        public Currency Currency { private get; set; }

        /// <summary>
        /// Finds the effect component on first use and keeps it once found.
        /// </summary>
        private UIFXGlowScaleFade Effect {
            get
            {
                if (_effect == null) {
                    _effect = gameObject.GetComponent<UIFXGlowScaleFade>();
                }

                return _effect;
            }
        }

        void OnValidate () {
            PSAssert.IsNotNull(Amount);
        }
        
        public override void Execute(){
            base.Execute();
            
            // Without the effect component, the text is left unchanged and the disappear notice is
            // not sent from here.
            if(Effect != null){
                Amount.text = Currency.Amount.ToString();
                Effect.PerformEffect();
                Effect.OnEffectOver += HandleEffectOver;
            }
        }
        
        private void HandleEffectOver(){
            Effect.OnEffectOver -= HandleEffectOver;
            OnNoticeDisappear(this);
        }
    }
}
