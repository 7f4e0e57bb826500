/*
 * Shows a mission's three medal stars after a mission: SetData gets the best medal result from
 * ScoreService, then switches each star's pair of child objects and labels unearned stars with
 * their needed score.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter {
    public class UIDebriefStarsPanel : MonoBehaviour {
        void OnValidate() {
            // The six children form three pairs: child 2*i is star i's unearned icon with label,
            // and child 2*i+1 is its earned icon.
            PSAssert.Validate(transform.childCount == 6,
                "Expected 6 children");
        }

        public void SetData(MissionDefinition missionDefinition) {
            int[] starScores = new int[]{missionDefinition.medal_1, missionDefinition.medal_2, missionDefinition.medal_3};

            var scoreService = ServiceLocator.Get<ScoreService>();
            int score = scoreService.HighestMedalScoreIn(missionDefinition);

            for (int i = 0; i < starScores.Length; i++) {
                // The result is read as a count of medals: with 2, stars 0 and 1 show as earned
                // and star 2 shows medal_3.
                UpdateStar (i, (score > i), starScores[i]);
            }
        }

        private void UpdateStar( int index, bool achieved, int neededScore ) {
            if (achieved) {
                transform.GetChild(2*index).gameObject.SetActive(false);
                transform.GetChild(2*index+1).gameObject.SetActive(true);
            } else {
                GameObject iconWithLabel = transform.GetChild(2*index).gameObject;
                iconWithLabel.SetActive(true);

                Text text = iconWithLabel.GetComponentInChildren<Text>();
                text.text = neededScore.ToString();

                transform.GetChild(2*index+1).gameObject.SetActive(false);
            }
        }
    }
}
