/*
 * Objective failure reasons with explicit numbers; None is 0 and thus the default.
 */
namespace PocketShooter
{
    public enum ObjectiveFailure
    {
        None = 0,
        FinishInTime = 1,
        SaveCivilians = 2,
        MinimumLife = 3,
        DisableComputers = 4,
        ScientistMustLive = 5,
        DontDie = 6
    }
}
