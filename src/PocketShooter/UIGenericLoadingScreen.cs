using UnityEngine;
using System;
using UnityEngine.UI;

namespace PocketShooter
{
	public class UIGenericLoadingScreen : MonoBehaviour
	{
		public RawImage Teaser;
		public Text MainLoadingText;
		public Text SubLoadingText;
		public Image LoadingBar;
		public Image LoadingBarBackground;

		private volatile float _progress;
		public float Progress
		{
			get
			{
				return _progress;
			}
			set
			{
				// Values above 1 are capped so the bar never overfills; values below 0 pass
				// through unchanged.
				_progress = Mathf.Min(1, value);
			}
		}		

		void OnValidate()
		{
			PSAssert.IsNotNull(Teaser);
			PSAssert.IsNotNull(MainLoadingText);
			PSAssert.IsNotNull(SubLoadingText);
			PSAssert.IsNotNull(LoadingBar);
			PSAssert.IsNotNull(LoadingBarBackground);
		}
		
		void Update ()
		{
			float wantedFillAmount = Progress;
			float curFillAmount = LoadingBar.fillAmount;

			// Reaching 1 snaps the bar full at once instead of easing toward it.
			if (wantedFillAmount >= 1.0f)
			{
				LoadingBar.fillAmount = 1.0f;
			}
			else if (curFillAmount < wantedFillAmount)
			{
				// Fill the loading bar gradually toward the wanted amount if necessary
				float change = wantedFillAmount - curFillAmount;
				// Grows at most 0.05 per frame, so filling from 0 to 0.5 takes ten frames.
				LoadingBar.fillAmount += Mathf.Min(change, 0.05f);
			}
			else if(curFillAmount > wantedFillAmount)
			{
				// Quickly change if it's going backwards at any point
				LoadingBar.fillAmount = wantedFillAmount;			
			}
		}

		void Awake()
		{
			// Always activate self and the loading bar.
			// It can cause a frame of UI flicker if we don't do this.
			gameObject.SetActive(true);
			LoadingBar.gameObject.SetActive(true);
		}

		void OnEnable()
		{
			// Each enable starts from zero so a reused screen does not show the previous load's
			// progress.
			Progress = 0f;
		}
	}

}
