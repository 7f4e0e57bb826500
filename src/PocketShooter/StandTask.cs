/*
 * Plays the idle animation on the AI's animator and completes within Awake, so it never runs an
 * Update. It accepts any configuration.
 */
namespace PocketShooter
{
    public class StandTask : Task 
    {
        public StandTask() 
        {
        }

        public override bool IsValid() 
        {
            return true;
        }

        public override void Awake() 
        {
            var animatorController = AI.GetComponent<AnimatorController>();
            animatorController.Play(AnimationType.Idle);
            Complete();
        }
    }
}
