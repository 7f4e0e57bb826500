namespace PocketShooter
{
    /// <summary>
    /// An energy pack sold for an in-game currency.
    /// </summary>
    public class SMEnergyBundle
    {
        public string BundleID { get; set; }

        public StoreBundleDecoration Decoration { get; set; }

        public string Name { get; set; }

        public int NumEnergy { get; set; }

        public Currency Cost { get; set; }
    }
}
