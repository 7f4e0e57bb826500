/*
 * Validator that checks an object and supplies an error message and a description.
 */
namespace PocketShooter
{
    public interface ISelfContainedAttribute
    {
        bool IsValid(object obj);

        string ErrorMessage { get; }

        string Description { get; }
    }
}
