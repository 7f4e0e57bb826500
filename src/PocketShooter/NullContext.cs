/*
 * A UI context with nothing in it, named NullContext, that adds no extra levels and whose default
 * screen is UIElement.None.
 */
namespace PocketShooter
{
    public class NullContext : UIContext
    {
        public NullContext()
        {
            Name = "NullContext";
        }

        public override void Create()
        {
            NumberOfAdditionalLevels = 0;
        }

        public override UIElement DefaultScreen()
        {
            return UIElement.None;
        }
    }
}
