using System.Threading.Tasks;
using Xunit;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// Sign-in through the real services and AppClient against the servers' stand-in.
    /// </summary>
    [Collection(nameof(CoreFixture))]
    public class SignInTests
    {
        [Fact]
        public async Task SignInGetsTheProfileAndACallWithoutTheTokenIsRefused()
        {
            var authenticationManager = DependencyContainer.Get<IAuthenticationManager>();

            await DependencyContainer.Get<IAuthenticationService>().Authenticate("alex", "Passw0rd!", false, null);
            var profile = await DependencyContainer.Get<IProfileService>().GetProfile("alex");

            Assert.True(authenticationManager.IsAuthenticated);
            Assert.False(string.IsNullOrEmpty(profile.AccountNumber));

            authenticationManager.RemoveSession();
            await Assert.ThrowsAsync<ApiClientUnauthorizedException>(() => DependencyContainer.Get<IAppClient>().GetProfile());
        }

        [Fact]
        public async Task AWrongPasswordIsRefusedWithInvalidCredentials()
        {
            var refusal = await Assert.ThrowsAsync<ApiClientAuthenticationException>(
                () => DependencyContainer.Get<IAuthenticationService>().Authenticate("sam", "wrong", false, null));

            Assert.Equal(AuthenticationStatusTypes.InvalidCredentials, refusal.StatusType);
        }
    }
}
