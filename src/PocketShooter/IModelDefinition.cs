/*
 * Visual model data: model and animator names plus collider width and height.
 */
namespace PocketShooter
{
    public interface IModelDefinition
    {
        string Model();

        string Animator();

        float ColliderWidth();

        float ColliderHeight();
    }
}
