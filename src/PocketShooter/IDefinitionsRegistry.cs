/*
 * Registry filled from a path string and emptied by Clear.
 */
namespace PocketShooter
{
    public interface IDefinitionsRegistry
    {
        void Load(string path);

        void Clear();
    }
}
