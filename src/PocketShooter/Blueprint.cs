namespace PocketShooter
{
    /// <summary>
    /// A blueprint the crafting service works on, named by its blueprint id.
    /// </summary>
    public class Blueprint
    {
        public Blueprint(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }
}
