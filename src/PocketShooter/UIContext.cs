namespace PocketShooter
{
    /// <summary>
    /// A set of screens brought up together by UICanvasController.Init. Create opens the context's
    /// additional levels and says how many there are; once they are loaded the context is fully
    /// loaded and its default screen is shown.
    /// </summary>
    public abstract class UIContext
    {
        public string Name { get; protected set; }

        public int NumberOfAdditionalLevels { get; protected set; }

        public abstract void Create();

        public abstract UIElement DefaultScreen();
    }
}
