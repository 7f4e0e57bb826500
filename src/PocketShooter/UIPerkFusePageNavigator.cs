using System;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// The page arrows and "page of pages" text under the fuse collection. An arrow turns the page
    /// and raises OnNavigationButtonPressed, so the collection shows it.
    /// </summary>
    public class UIPerkFusePageNavigator : MonoBehaviour
    {
        public Button PrevArrow;
        public Button NextArrow;
        public Text PagesText;

        public event Action OnNavigationButtonPressed = () => { };

        public int CurrentPage { get; private set; }

        private int _numberOfPages;

        void OnValidate()
        {
            PSAssert.IsNotNull(PrevArrow);
            PSAssert.IsNotNull(NextArrow);
            PSAssert.IsNotNull(PagesText);
        }

        void OnEnable()
        {
            PrevArrow.onClick.AddListener(PrevPageClicked);
            NextArrow.onClick.AddListener(NextPageClicked);
        }

        void OnDisable()
        {
            PrevArrow.onClick.RemoveListener(PrevPageClicked);
            NextArrow.onClick.RemoveListener(NextPageClicked);
        }

        /// <summary>
        /// Goes back to the first page when asked to, or when the current page is no longer there.
        /// </summary>
        public void Initialize(int numberOfPages, bool reset)
        {
            _numberOfPages = numberOfPages;
            if (reset || CurrentPage >= _numberOfPages)
            {
                CurrentPage = 0;
            }
            UpdateView();
        }

        private void UpdateView()
        {
            PrevArrow.gameObject.SetActive(CurrentPage > 0);
            NextArrow.gameObject.SetActive(CurrentPage < _numberOfPages - 1);
            PagesText.text = _numberOfPages < 2 ? string.Empty : string.Format("{0} of {1}", CurrentPage + 1, _numberOfPages);
        }

        private void PrevPageClicked()
        {
            CurrentPage--;
            UpdateView();
            OnNavigationButtonPressed();

            Audio.PlaySFX("sfx_ui_button_pos_7");
        }

        private void NextPageClicked()
        {
            CurrentPage++;
            UpdateView();
            OnNavigationButtonPressed();

            Audio.PlaySFX("sfx_ui_button_pos_7");
        }
    }
}
