using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The end screen's root. When the scene comes in, the score display shows the level just
    /// finished, won or lost, and a won level's score on its bar.
    /// </summary>
    public class UIEndGameRoot : MonoBehaviour
    {
        void Start()
        {
            SMLevelPlayModel level = ServiceLocator.Get<ILevelPlayService>().LevelPlayModel;
            bool won = level.RoundEndState.RoundWon();
            UIEndGameScoreDisplay display = GetComponentInChildren<UIEndGameScoreDisplay>();
            display.Setup((MissionDefinition)level.MissionDefinition, won);
            // A lost level's bar is hidden.
            if (won)
            {
                display.ScoreDisplayed = display.MaxScore;
            }
        }
    }
}
