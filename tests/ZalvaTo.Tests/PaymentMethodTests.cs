/*
 * Adds cards through the payment method screens and checks the resulting list, the protection of
 * the autopay card against deletion, and form validation. AddCard signs in and opens the add form
 * from billing. It fills number, expiry, security code and ZIP, optionally visits the
 * billing-address screen and comes back, then saves from the menu and returns the screen that
 * follows.
 */
using System.Text.RegularExpressions;
using Xunit;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// Adding a card on the payment method screens: encrypted in the WebView stand-in, sent by the PCI view model.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class PaymentMethodTests
    {
        private static string AddCard(string number, string expiry, bool visitBillingAddress = false)
        {
            AppFixture.SignIn("alex");
            Host.Run("tab 1");
            Host.Run("tap managePaymentButton");
            Host.Run("tap singleElementView1");
            Host.Run("type credit_card_number_field " + number);
            Host.Run("type expiration_date_field " + expiry);
            Host.Run("type security_code_field 123");
            Host.Run("type zipcode_field 19103");
            if (visitBillingAddress)
            {
                // Coming back prepares the menu again; Save stays as the filled form left it.
                Host.Run("tap edit_address_button");
                Host.Run("back");
            }
            // The returned screen is the method list when the card is accepted, or the details
            // form when validation refuses it.
            return Host.Run("menu sma_close_light");
        }

        [Fact]
        public void ACardAddedOnTheScreenIsListedWithItsLastFourDigits()
        {
            // Visiting the billing address first checks that saving still works after the menu has
            // been prepared again.
            var screen = AddCard("6011000990139424", "11/30", visitBillingAddress: true);

            Assert.Contains("== ManagePaymentMethodActivity", screen);
            Assert.Contains("\"9424\"", screen);
            // The two-digit year typed as 11/30 is shown as 11/2030.
            Assert.Contains("expires 11/2030", screen);
        }

        [Fact]
        public void TheAutoPayCardIsKeptWhileAnotherCardIsDeleted()
        {
            var screen = AddCard("5555555555554444", "07/31");
            // Finds the card whose row is followed by the autopay default text. Group 1 is the
            // quoted digits in the item title, which are followed by two more quoted values and
            // then autoPayDefaultText.
            var autoPayCard = Regex.Match(screen, "ItemTitle \\w+ \"(\\d+)\"[^\"]+\"[^\"]+\"\\s+autoPayDefaultText").Groups[1].Value;

            Host.Run($"tap \"{autoPayCard}\"");
            // Deleting the autopay card while other methods exist brings an alert instead; the end
            // of the test checks that the card is still listed after the alert's primary button.
            Assert.Contains("Alert has multiple MOPS attempting delete auto pay", Host.Run("tap deleteButton"));
            Host.Run("tap viewAlertPrimaryButton");

            Host.Run("tap \"4444\"");
            Host.Run("tap deleteButton");
            // For the card without autopay, the primary button completes the deletion and returns
            // to the method list.
            screen = Host.Run("tap viewAlertPrimaryButton");
            Assert.StartsWith("== ManagePaymentMethodActivity", screen);
            Assert.DoesNotContain("\"4444\"", screen);
            Assert.Contains($"\"{autoPayCard}\"", screen);
        }

        [Fact]
        public void ACardNumberTheValidationRefusesShowsItsMessageAndStaysOnTheForm()
        {
            var screen = AddCard("4000", "11/30");

            Assert.StartsWith("== PaymentMethodDetailsActivity", screen);
            Assert.Contains("!Validation CC number bad regex", screen);
        }
    }
}
