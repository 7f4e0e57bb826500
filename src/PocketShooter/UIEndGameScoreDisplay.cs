/*
 * Fills the end-of-mission score panel. Setup first hides every medal and every child Text, then
 * either fills the winning panel from the ScoreService totals or, on a loss, hides the progress
 * bar's parent. On a win, the service's medal count decides how many medals show and whether the
 * hint appears, and the total score becomes MaxScore. ScoreDisplayed forwards each value it is
 * given to the progress bar.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    public class UIEndGameScoreDisplay : MonoBehaviour
    {
        public Text AdditionalBonusLabel;
        public Text TotalScoreLabel;
        public Text KillScoreLabel;

        public Text AdditionalBonus;
        public Text TotalScore;
        public Text KillScore;

        public System.Collections.Generic.List<GameObject> Medals;

        int _displayedScore;

        public UIIngameMedalProgressBar ProgressBar;

        public Text Hint;

        public int MaxScore { get; private set; }

        /// <summary>
        /// Setting this also pushes the value to the progress bar, with 0 as the second argument;
        /// reading it returns only the last value set.
        /// </summary>
        public int ScoreDisplayed
        {
            get
            { return _displayedScore; }
            set
            {
                _displayedScore = value;
                ProgressBar.UpdateProgressBarAndScores(value, 0f);
            }
        }

        Text[] _texts;

        Text[] Texts
        {
            // Built on first use and then cached; the true flag includes inactive children, so
            // texts that Setup has hidden are still found.
            get { return _texts ?? (_texts = GetComponentsInChildren<Text>(true)); }
        }

        public void Setup(MissionDefinition missionDefinition, bool won = true)
        {
            Medals.ForEach(go => go.SetActive(false));

            foreach (var text in Texts)
            {
                text.gameObject.SetActive(false);
            }

            if (won)
            {
                ShowWinningPanel(missionDefinition);
            }
            else
            {
                ShowLosingPanel();
            }
        }

        void ShowLosingPanel()
        {
            SetupHint(0);
            ProgressBar.transform.parent.gameObject.SetActive(false);
        }

        void ShowWinningPanel(MissionDefinition missionDefinition)
        {
            ScoreService scoreService = ServiceLocator.Get<ScoreService>();

            SetupLabels(true, missionDefinition.IsTimerMission);

            int totalScore = scoreService.ScoreTotal;

            KillScore.text = scoreService.ScoreKill.ToString();
            // Timer missions show the time bonus and all others the health bonus, matching the
            // label chosen in SetupLabels.
            AdditionalBonus.text = !missionDefinition.IsTimerMission ? scoreService.ScoreHealth.ToString() : scoreService.ScoreTime.ToString();
            TotalScore.text = totalScore.ToString();

            int medalCount = scoreService.CurrentRoundMedalScore;

            // Medals are switched on from index 0 upward, so medalCount must not exceed
            // Medals.Count.
            for (int i = 0; i < medalCount; i++)
            {
                Medals[i].SetActive(true);
            }

            foreach (var text in Texts)
            {
                text.gameObject.SetActive(true);
            }

            ProgressBar.transform.parent.gameObject.SetActive(true);

            MaxScore = totalScore;

            // Runs after all texts are switched on, so if Hint is one of those child texts, its
            // own show or hide decision is the one that stays.
            SetupHint(medalCount);
        }


        void SetupLabels(bool comboUsed, bool isTimerMission)
        {
            KillScoreLabel.text = Localization.TEXT_ENDGAME_KILL_SCORE;
            AdditionalBonusLabel.text = !isTimerMission ? Localization.TEXT_ENDGAME_HEALTH_BONUS : Localization.TEXT_ENDGAME_TIME_BONUS;
            TotalScoreLabel.text = Localization.TEXT_ENDGAME_TOTAL_SCORE;
        }

        void SetupHint(int medalCount)
        {
            // Only three or more medals show the hint; a loss passes 0, so the hint stays hidden.
            if (medalCount > 2)
            {
                Hint.text = "All Medals locked down! Great job, Agent! ";
                Hint.gameObject.SetActive(true);
            }
            else
            {
                Hint.gameObject.SetActive(false);
            }
        }


    }
}
