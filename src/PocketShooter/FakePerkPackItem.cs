namespace PocketShooter
{
    /// <summary>
    /// Perk packs as an item, so they can be handed out like other items; the inventory keeps
    /// only their count.
    /// </summary>
    public class FakePerkPackItem : Item
    {
        public const string ID = "perkpacks";

        public FakePerkPackItem(int amount) : base(ID, amount)
        {
        }
    }
}
