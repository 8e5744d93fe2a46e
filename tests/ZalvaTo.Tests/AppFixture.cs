using Xunit;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// Starts the phone's host: the account servers' stand-in, then the app through App.OnCreate and its launcher.
    /// Every test uses the container that App builds.
    /// </summary>
    public sealed class AppFixture
    {
        public AppFixture() => Host.Start();

        /// <summary>Signs out, starts the launcher and signs in on the sign-in screen, accepting the terms and declining the biometric offer when asked; returns the screen that follows.</summary>
        public static string SignIn(string username, string password = "Passw0rd!", bool closeSurvey = true)
        {
            DependencyContainer.Get<IAccountService>().SignOut(false);
            Host.Start();
            Host.Run("type fragment_sign_in_usernameField " + username);
            Host.Run("type fragment_sign_in_passwordField " + password);
            var screen = Host.Run("tap fragment_sign_in_signInButton");
            screen = screen.StartsWith("== TermsAndConditionsActivity") ? Host.Run("tap accept_button") : screen;
            screen = screen.StartsWith("== EnrollInBiometricsActivity") ? Host.Run("tap enrollInBiometricsCancelButton") : screen;
            // The satisfaction survey shows over the dashboard once a day while a campaign is open.
            return closeSurvey && screen.StartsWith("== CsatActivity") ? Host.Run("back") : screen;
        }
    }

    [CollectionDefinition(nameof(AppFixture))]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
