/*
 * Stress-tests popups by setting up the canvas with an empty UI context and capping the frame rate
 * at 60, then opening one random popup every 60th frame, up to 1000, and calling its close
 * callback at once. Setting DoCollect runs a single pass that unloads unused assets, forces a
 * garbage collection and clears the popup pool.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;

namespace PocketShooter
{
    /// <summary>
    /// spawns available popups over time
    /// </summary>
    public class PopupMemTester : UnityEngine.MonoBehaviour
    {
        private const int NUM_POPUPS_EACH = 1000;
        private const int FRAME_FREQUENCY = 60;

        private int _popupsCreated;

        public bool DoCollect;
        public bool DoCreate = true;

        public UnityEngine.EventSystems.EventSystem EvtSys;

        private void Start()
        {
            UICanvasController.Init(new NullContext());
            Application.targetFrameRate = FRAME_FREQUENCY;
        }

        private void Update()
        {
            if (Time.frameCount % FRAME_FREQUENCY == 0 && _popupsCreated < NUM_POPUPS_EACH && DoCreate)
            {
                _popupsCreated += 1;
                OneButtonPopup popup;

                // The integer Range leaves out its upper bound, so 0 to 3 are drawn, and the pause
                // popup's two cases make it twice as likely as each of the others.
                switch (UnityEngine.Random.Range(0, 4))
                {
                    case 0: popup = UIPopupController.ShowNotEnoughGemsPopup(10); break;
                    case 1: popup = UIPopupController.ShowSuccessfulUpdateWithoutNewArea(); break;
                    case 2: popup = UIPopupController.ShowPausePopup(); break;
                    case 3: popup = UIPopupController.ShowPausePopup(); break;
                    default: return;
                }

                if (popup.OnCloseButtonClick != null)
                    popup.OnCloseButtonClick();
            }

            if (DoCollect)
            {
                // Cleared first so each request runs the cleanup once.
                DoCollect = false;
                Resources.UnloadUnusedAssets();
                GC.Collect();

                UIPopupController.ClearPopupPool();
            }
        }
    }
}
