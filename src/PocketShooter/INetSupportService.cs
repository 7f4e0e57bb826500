

/*
 * Supplies the support contact form and FAQ URLs as strings.
 */
namespace PocketShooter
{
    public interface INetSupportService : IService
    {
        string GetContactFormURL();

        string GetFAQURL();


    }
}
