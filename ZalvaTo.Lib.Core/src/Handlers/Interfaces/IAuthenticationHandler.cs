/*
 * Sign-in and sign-out callbacks. OnFailedCompliance takes the same credentials as OnSignIn, but
 * all are optional.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IAuthenticationHandler
    {
        void OnSignIn(string username, string password, bool rememberMe);
        void ForceSignOut();
        void OnFailedCompliance(string username = null, string password = null, bool rememberMe = false);
        void OnTokenExpired();
    }
}
