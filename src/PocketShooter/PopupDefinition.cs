namespace PocketShooter
{
    /// <summary>
    /// What a popup shows: its kind, title and text.
    /// </summary>
    public class PopupDefinition
    {
        public readonly PopupType Type;
        public readonly string Title;
        public readonly string Text;

        public PopupDefinition(PopupType type, string title, string text)
        {
            Type = type;
            Title = title;
            Text = text;
        }
    }
}
