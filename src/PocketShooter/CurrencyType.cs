namespace PocketShooter
{
    /// <summary>
    /// The currencies the player holds. Money is the gem currency (item id "money"). Values are
    /// implicit, and a component field of this type (UIUpdateVisibilityOnAfford) is saved by value,
    /// so inserting a member shifts every later one.
    /// </summary>
    public enum CurrencyType
    {
        Coins,
        Money,
        Tokens,
        Energy
    }
}
