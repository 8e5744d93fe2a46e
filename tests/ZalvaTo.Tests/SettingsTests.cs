/*
 * Drives the settings tab through notification thresholds, contact verification, fingerprint
 * sign-in and sign-out. Tab3 signs in and opens settings. SendCodeToNewEmail edits the e-mail,
 * opens its verification and captures the sent code from console output while the send button is
 * tapped. The fingerprint test enrols, signs in with another account by password, signs in again
 * by fingerprint and then disables it. Its finally block clears the enrolment flag so the flag is
 * not left on for later tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// The settings tab on the phone: notification preferences, contact verification, biometric sign-in, sign out.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class SettingsTests
    {
        static string Tab3()
        {
            AppFixture.SignIn("alex");
            return Host.Run("tab 3");
        }

        // Edits the e-mail, opens its verification and sends a code; returns the code the stand-in printed.
        static string SendCodeToNewEmail(string email)
        {
            Tab3();
            Host.Run("tap edit_contact_info_single_element_view");
            Host.Run("type validatableTextFieldWrapper:2 " + email);
            var screen = Host.Run("menu menu_save");
            Host.Run("tap contact_method_verify_now_button:" + Regex.Matches(screen, "verify_now_button").Count);
            // The console is redirected only while send is tapped and is restored in finally, so a
            // failing tap does not leave later tests writing into this writer.
            var output = Console.Out; var sent = new StringWriter();
            Console.SetOut(sent);
            try { Host.Run("tap send_verification_code_button"); } finally { Console.SetOut(output); }
            // Returns the six digits printed after the e-mail and "(EMAIL):", or an empty string
            // when nothing matched.
            return Regex.Match(sent.ToString(), email + @" \(EMAIL\): (\d{6})").Groups[1].Value;
        }

        [Fact]
        public void AChangedDataThresholdIsKeptAfterSigningInAgain()
        {
            Tab3();
            // The second Spinner on the data screen (match index 1) holds the threshold; its
            // bracketed label is the value before the change.
            var old = Regex.Matches(Host.Run("tap dataNotificationsSingleElementView"), "Spinner <(.*)>")[1].Groups[1].Value;
            // Picks entry 0 and, if that is already the current value, entry 1 instead, so the
            // saved value differs from the old one.
            var picked = Regex.Matches(Host.Run("pick drop_down:2 0"), "Spinner <(.*)>")[1].Groups[1].Value;
            if (picked == old) picked = Regex.Matches(Host.Run("pick drop_down:2 1"), "Spinner <(.*)>")[1].Groups[1].Value;
            Host.Run("menu menu_save");

            Assert.NotEqual(old, picked);
            // Signing in again reloads settings, so the new label showing there means it was
            // saved.
            Assert.Contains($"dataLimit Caption2TextView \"{picked}\"", Tab3());
        }

        [Fact]
        public void ANewEmailIsVerifiedWithTheSentCode()
        {
            var code = SendCodeToNewEmail("alex.checked@example.com");
            Host.Run("type verification_code_field " + code);
            var screen = Host.Run("tap verify_button");

            // The pattern ties the verified e-mail to the verification icon container two lines
            // below it in the dump.
            Assert.Matches("\"alex.checked@example.com\"\n.*\n *contact_method_verify_contact_info_icon_container", screen);
        }

        [Fact]
        public void AWrongCodeShowsTheIncorrectCodeAlert()
        {
            var code = SendCodeToNewEmail("alex.wrong@example.com");
            // Uses a code that differs from the sent one: 000000, or 111111 when the sent code
            // happens to be 000000.
            Host.Run("type verification_code_field " + (code == "000000" ? "111111" : "000000"));
            var screen = Host.Run("tap verify_button");
            Host.Run("tap viewAlertPrimaryButton");

            // The screen was captured before the alert was dismissed, so it still contains the
            // alert text over the verify screen.
            Assert.StartsWith("== VerifyContactInfoActivity", screen);
            Assert.Contains("Alert in correct verification code message", screen);
        }

        [Fact]
        public void AfterEnrolmentTheFingerprintSignsInAgain()
        {
            try
            {
                Tab3();
                Host.Run("tap biometricSettingsSingleElementView");
                Host.Run("tap enrollInBiometricsTurnOnButton");
                Host.Run("tap enrollInBiometricsContinueButton");
                Host.Run("tab 3");
                Host.Run("tap btnSignOut");
                // Another account signing in with its password leaves the fingerprint to the enrolled one.
                AppFixture.SignIn("pat");
                // Signs out and restarts without SignIn, leaving the sign-in screen open for the
                // biometrics button.
                DependencyContainer.Get<IAccountService>().SignOut(false);
                Host.Start();
                Host.Run("tap fragment_sign_in_biometrics_button");
                var screen = Host.Run("finger ok");
                // The survey may cover the dashboard; back closes it.
                if (screen.StartsWith("== CsatActivity")) screen = Host.Run("back");
                Assert.StartsWith("== DashboardActivity", screen);
                // The dashboard must show the enrolled account's name, not that of the account
                // that signed in last by password.
                Assert.Contains("\"Jordan\"", screen);

                Host.Run("tab 3");
                Host.Run("tap biometricSettingsSingleElementView");
                Host.Run("tap fragment_disable_sign_in_with_faceid_btn");
                Host.Run("tap dismiss_modal_button");
                // Once disabled, the biometric row opens the enrolment offer again.
                Assert.StartsWith("== EnrollInBiometricsActivity", Host.Run("tap biometricSettingsSingleElementView"));
            }
            finally
            {
                var manager = DependencyContainer.Get<ILocalAuthenticationManager>();
                // Runs even when an assertion fails, turning enrolment off so later tests start
                // without an enrolled fingerprint.
                if (manager.EnrolledInBiometricsInApp) manager.EnrolledInBiometricsInApp = false;
            }
        }

        [Fact]
        public void SettingsWithoutDataTierOptionsLoadAndOpenTheDataNotifications()
        {
            AppFixture.SignIn("pat");
            // This account's settings have no data-tier options, and the tab must still load
            // without the error text.
            Assert.DoesNotContain("Loading error", Host.Run("tab 3"));

            var screen = Host.Run("tap dataNotificationsSingleElementView");
            Assert.StartsWith("== DataNotificationsPreferencesActivity", screen);
            Assert.DoesNotContain("Loading error", screen);
        }

        [Fact]
        public void SigningOutLandsOnSignIn()
        {
            Tab3();

            Assert.StartsWith("== SignInActivity", Host.Run("tap btnSignOut"));
        }
    }
}
