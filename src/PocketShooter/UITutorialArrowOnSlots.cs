namespace PocketShooter
{
    /// <summary>
    /// The tutorial arrow pointing at the selected gear's perk slots: it shows only while the gear
    /// has a free slot.
    /// </summary>
    public class UITutorialArrowOnSlots : UITutorialArrow
    {
        protected override bool Evaluate(string resultFromTutorialService)
        {
            return base.Evaluate(resultFromTutorialService) && ServiceLocator.Get<IGearService>().SelectionContext.Gear.AvailableSlots > 0;
        }
    }
}
