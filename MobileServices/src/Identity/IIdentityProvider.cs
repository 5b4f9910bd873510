/*
 * A read-only view of the current user's login state, role flags and user id.
 */
namespace Mobile.Services.Identity
{
    public interface IIdentityProvider
    {
        bool IsHomeOwner { get; }
        bool IsLoggedIn { get; }
        bool IsUserInstaller { get; }
        string UserId { get; }
    }
}
