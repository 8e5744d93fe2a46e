/*
 * Tests sign-in at two levels. Directly, through services resolved from DependencyContainer: it
 * checks the authentication manager's state and the fetched profile, then checks that a client
 * call is refused once the session is removed. On the phone host, AppFixture.SignIn and Host.Run
 * return a text dump of the resulting screen, whose first line names the activity. Those tests
 * cover the dashboard, the CPNI verification step and the alerts for refused sign-ins. Every class
 * shares the AppFixture collection, so xUnit runs them one at a time rather than in parallel.
 */
using System.Threading.Tasks;
using Xunit;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// Sign-in through the real services and AppClient against the servers' stand-in.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class SignInTests
    {
        [Fact]
        public async Task SignInGetsTheProfileAndACallWithoutTheTokenIsRefused()
        {
            var authenticationManager = DependencyContainer.Get<IAuthenticationManager>();

            // Authenticate is awaited before GetProfile so the profile request carries the new
            // session, and a non-empty account number shows the profile came back.
            await DependencyContainer.Get<IAuthenticationService>().Authenticate("alex", "Passw0rd!", false, null);
            var profile = await DependencyContainer.Get<IProfileService>().GetProfile("alex");

            Assert.True(authenticationManager.IsAuthenticated);
            Assert.False(string.IsNullOrEmpty(profile.AccountNumber));

            // Once the session is gone, the client's next profile call must surface the refusal as
            // ApiClientUnauthorizedException.
            authenticationManager.RemoveSession();
            await Assert.ThrowsAsync<ApiClientUnauthorizedException>(() => DependencyContainer.Get<IAppClient>().GetProfile());
        }

        [Fact]
        public void SigningInOnThePhoneOpensTheDashboardWithTheAccountsLines()
        {
            var screen = AppFixture.SignIn("alex");

            // The whole dump is passed as the message, so a failure prints the screen that was
            // reached.
            Assert.True(screen.StartsWith("== DashboardActivity"), screen);
            Assert.Contains("\"Jordan\"", screen);
            Assert.Contains("\"Alex watch\"", screen);
        }

        [Fact]
        public void AnAccountThatMustProveItsDeviceSignsInAfterTheImeiDigits()
        {
            // Signing in as sam stops on CPNIActivity instead of the dashboard; four IMEI digits
            // and the verify tap are needed to get past it.
            Assert.StartsWith("== CPNIActivity", AppFixture.SignIn("sam"));
            Host.Run("type CPNIFragment_CPNIImeiEditText 1234");

            var screen = Host.Run("tap CPNIFragment_CPNIVerifyButton");
            // The biometrics enrollment screen may or may not follow verification; cancelling it
            // when shown lets the dashboard check below hold either way.
            screen = screen.StartsWith("== EnrollInBiometricsActivity") ? Host.Run("tap enrollInBiometricsCancelButton") : screen;
            Assert.StartsWith("== DashboardActivity", screen);
            Assert.DoesNotContain("Loading error", screen);
        }

        /// <summary>
        /// Each row pairs an account and password with the alert text it should produce: sam with a
        /// wrong password, and robin with the right password but still refused.
        /// </summary>
        [Theory]
        [InlineData("sam", "wrong", "Sign in invalid credentials message")]
        [InlineData("robin", "Passw0rd!", "Sign in all locked message")]
        public void ARefusedSignInOnThePhoneShowsTheAlertForItsStatus(string username, string password, string message)
        {
            var screen = AppFixture.SignIn(username, password);

            Assert.StartsWith("== SignInActivity", screen);
            Assert.Contains("-- AlertDialog", screen);
            Assert.Contains(message, screen);
        }

        [Fact]
        public void AVersionWithPatchTenIsNewerThanPatchNine()
        {
            // These asserts require the patch to be compared as a number. As plain strings,
            // "5.2.10" sorts before "5.2.9" because '1' < '9', and both asserts would then fail.
            Assert.False(AppVersionUtil.IsOutdated("5.2.10", "5.2.9"));
            Assert.True(AppVersionUtil.IsUpdated("5.2.10", "5.2.9"));
        }
    }
}
