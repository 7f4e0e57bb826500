namespace PocketShooter
{
    /// <summary>
    /// The context of the MetaGameUI scene: the main menu over the mission map.
    /// </summary>
    public class MetaContext : UIContext
    {
        public MetaContext()
        {
            Name = "MetaContext";
        }

        public override void Create()
        {
            NumberOfAdditionalLevels = 1;
            UICanvasController.ShowElement(UIElement.MainMenu, true, null);
        }

        public override UIElement DefaultScreen()
        {
            return UIElement.MissionSelection;
        }
    }
}
