/*
 * A tutorial arrow that responds only to its own ID or to the tutorial service's always-true
 * result.
 */
namespace PocketShooter
{
    public class UITutorialArrowWithID : UITutorialArrow
    {
        public string ID;

        protected override void OnValidate()
        {
            base.OnValidate();

            PSAssert.IsNotNull(ID, "UITutorialArrowWithID -> ID not assigned");
        }

        protected override bool Evaluate(string resultFromTutorialService)
        {
            // Both conditions must hold, so being on screen is not enough without a matching
            // service result.
            return OnScreen() && (resultFromTutorialService == TutorialService.ALWAYS_TRUE || resultFromTutorialService == ID);
        }
    }
}
