/*
 * Drives the activation flow on the host by text commands and checks the screen dump that each
 * command returns. StartActivation signs in, opens the waiting lines and taps one by index. When
 * the agreements screen comes first, it opens and accepts them, then polls with WaitFor until the
 * start-activation screen appears. One test follows the new-number path to the completion screen;
 * the other picks the number-transfer path and fills the port form with one field left empty.
 */
using System.Text.RegularExpressions;
using Xunit;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// Activation of the prospect's waiting lines on the phone: agreements, a new number, a number transfer.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class ActivationTests
    {
        /// <summary>Signs in as the prospect and starts the n-th waiting line (0: the last), signing the agreements if asked.</summary>
        static string StartActivation(int n)
        {
            AppFixture.SignIn("pat");
            var screen = Host.Run("tap btn_start_activation_account");
            // For n of 0 the index is the count of "activateDeviceButton " matches on the listing,
            // so with three waiting lines it taps activateDeviceButton:3, the last one; the
            // indexes start at 1.
            screen = Host.Run("tap activateDeviceButton:" + (n > 0 ? n : Regex.Matches(screen, "activateDeviceButton ").Count));
            if (screen.StartsWith("== ReviewAgreementsActivity"))
            {
                Host.Run("tap viewAgreementsButton");
                Host.Run("tap \"I agree\"");
                // Back leaves the agreements screen, and its result is what WaitFor checks first,
                // so no wait is spent when the start screen is already showing.
                screen = Host.Run("back");
            }
            return WaitFor("== StartActivationActivity", screen);
        }

        static string WaitFor(string text, string screen)
        {
            // Polls at most 30 times; if the text never appears, the last screen is returned as it
            // is and the caller's assertion reports the failure.
            for (var i = 0; i < 30 && !screen.Contains(text); i++) screen = Host.Run("wait");
            return screen;
        }

        [Fact]
        public void ALineActivatedWithANewNumberEndsActive()
        {
            Assert.Contains("\"Account line new number\"", StartActivation(0));

            Assert.StartsWith("== LineActivationStatusActivity", Host.Run("tap continueButton"));
            Assert.Contains("Activation complete screen title", WaitFor("Activation complete", Host.Run("wait")));
        }

        [Fact]
        public void APortFormWithoutTheAccountNumberShowsItsMessageAndSendsNothing()
        {
            StartActivation(1);
            Host.Run("tap keepYourCurrentNumberButton");
            // Picks entry 1 of the carrier drop-down and keeps its angle-bracketed label, so the
            // port form can be checked for the same carrier.
            var carrier = Regex.Match(Host.Run("pick view_drop_down 1"), "view_drop_down Spinner (<.+>)").Groups[1].Value;
            Host.Run("type keep_number_text_field 4125550177");
            Host.Run("menu sma_close_light");
            var form = Host.Run("tap okButton");
            Assert.StartsWith("== PortTransferNumberFormActivity", form);
            Assert.Contains("view_drop_down Spinner " + carrier, form);
            // accountNumberTextfield is typed with no text, so that field stays empty while every
            // other field is filled.
            foreach (var field in new[] { "firstNameTextfield Pat", "lastNameTextfield Morgan", "billingAddressTextfield 200 Elm St", "cityTextfield Pittsburgh",
                "stateTextfield PA", "zipcodeTextfield 15222", "accountNumberTextfield", "accountPinTextfield 1234", "ssnTTextfield 6789" })
                Host.Run("type " + field);

            // Submitting must keep the form open and show the empty-account-number message.
            var screen = Host.Run("menu sma_close_light");
            Assert.StartsWith("== PortTransferNumberFormActivity", screen);
            Assert.Contains("!Validation account number empty", screen);
        }
    }
}
