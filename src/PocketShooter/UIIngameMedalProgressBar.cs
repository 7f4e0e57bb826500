using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// The score against the medals of the mission played: the bar fills toward the third medal's
    /// score, each medal mark shows once the score reaches that medal, and the score is written
    /// beside it.
    /// </summary>
    public class UIIngameMedalProgressBar : MonoBehaviour
    {
        public Image Bar;
        public List<GameObject> MedalMarks;
        public Text Score;

        void OnValidate()
        {
            PSAssert.IsNotNull(Bar);
            PSAssert.Validate(MedalMarks != null && MedalMarks.Count == 3, "there must be three medal marks");
            PSAssert.IsNotNull(Score);
        }

        /// <summary>
        /// The bar moves to the score over the duration in seconds; 0 sets it at once.
        /// </summary>
        public void UpdateProgressBarAndScores(int score, float duration)
        {
            var mission = (MissionDefinition)ServiceLocator.Get<ILevelPlayService>().LevelPlayModel.MissionDefinition;
            var medals = new[] { mission.medal_1, mission.medal_2, mission.medal_3 };
            for (int i = 0; i < MedalMarks.Count; i++)
            {
                MedalMarks[i].SetActive(score >= medals[i]);
            }
            Score.text = score.ToString();

            StopAllCoroutines();
            StartCoroutine(Fill(Mathf.Clamp01(score / (float)mission.medal_3), duration));
        }

        private IEnumerator Fill(float to, float duration)
        {
            float from = Bar.fillAmount;
            for (float time = 0f; time < duration; time += Time.deltaTime)
            {
                Bar.fillAmount = Mathf.Lerp(from, to, time / duration);
                yield return null;
            }
            Bar.fillAmount = to;
        }
    }
}
