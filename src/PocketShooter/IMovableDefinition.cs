/*
 * Movement stats: speed, rotation speed, movement range and whether flying is allowed.
 */
namespace PocketShooter
{
    public interface IMovableDefinition
    {
        float Speed();

        float RotationSpeed();

        bool CanFly();

        float RangeMovement();
    }
}
