namespace PocketShooter
{
    /// <summary>
    /// An item collected in a mission as the end game screen shows it: the item, how many, and a
    /// label.
    /// </summary>
    public class UIEndGameCollectedItem
    {
        public Item Item;
        public int Amount;
        public string LabelText;
    }
}
