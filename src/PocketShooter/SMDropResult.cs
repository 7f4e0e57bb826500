namespace PocketShooter
{
    /// <summary>
    /// What a drop gave, for example a raid's checkout reward (IGearService.GetCheckoutRewardPerk).
    /// </summary>
    public class SMDropResult
    {
    }
}
