/*
 * Runs three payment flows on the host. The first pays the past-due amount read from the
 * dashboard. The second makes an additional device payment that is refused at zero and then
 * accepted. The third sets a newly saved card as the autopay card. Each test reads an amount or
 * card digits off a screen dump with a regex and checks for them again on later screens.
 */
using System.Text.RegularExpressions;
using Xunit;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// Paying the bill, a device's additional payment and autopay, on the phone's host.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class PaymentTests
    {
        [Fact]
        public void PayingThePastDueBillShowsItsStatusAndTheDashboardNoLongerAsksForIt()
        {
            // Captures the dollar amount from the past-due text so the status screen can be
            // checked for the same figure; an empty match fails at once.
            var due = Regex.Match(AppFixture.SignIn("alex"), "textPastDuePayment \\S+ \"(\\$[\\d.,]+)\"").Groups[1].Value;
            Assert.NotEmpty(due);
            Host.Run("tap makePaymentButton");
            Host.Run("tap otp_continue_btn");
            Host.Run("tap button_continue");
            var status = Host.Run("tap review_payment_confirm_button");

            Assert.StartsWith("== PaymentStatusActivity", status);
            Assert.Contains("One time manual payment title success", status);
            Assert.Contains($"\"{due}\"", status);
            // After back, the dashboard must no longer offer the make-payment button.
            Assert.DoesNotContain("makePaymentButton", Host.Run("back"));
        }

        [Fact]
        public void AZeroDevicePaymentIsRefusedAndAValidOneLowersTheDeviceBalance()
        {
            AppFixture.SignIn("alex");
            // Parses the remaining device balance, such as 250.00, which appears in the refusal
            // message and gives the expected new balance of 249.00.
            var balance = decimal.Parse(Regex.Match(Host.Run("tap \"Alex\""), "remainingBalanceValue \\S+ \"([\\d.]+)\"").Groups[1].Value);
            Host.Run("tap makeAdditionalPaymentButton");
            Host.Run("type sma_make_additional_payment_amount $0");
            var refused = Host.Run("tap SMA_make_additional_payment_Continue");

            Assert.StartsWith("== MakeAdditionalPaymentActivity", refused);
            // The refusal message carries 1.00 and the balance formatted with two decimals.
            Assert.Contains($"!Additional payment payment error 1.00 {balance:0.00}", refused);

            // The field reads the typed digits 0100 as 1.00, which the later check confirms by
            // expecting the balance to fall by exactly one.
            Host.Run("type sma_make_additional_payment_amount $0100");
            Host.Run("tap SMA_make_additional_payment_Continue");
            Host.Run("tap confirm_payment_button");
            var line = Host.Run("tap paymentModalDismissButton");
            Assert.Contains($"remainingBalanceValue DisplayTextView \"{balance - 1:0.00}\"", line);
        }

        [Fact]
        public void ASavedCardTurnedOnForAutoPayBecomesTheBillsAutoPayCard()
        {
            AppFixture.SignIn("alex");
            Host.Run("tab 1");
            Host.Run("tap managePaymentButton");
            Host.Run("tap singleElementView1");
            Host.Run("type credit_card_number_field 5105105105105100");
            Host.Run("type expiration_date_field 07/31");
            Host.Run("type security_code_field 123");
            Host.Run("type zipcode_field 19103");
            Host.Run("menu menu_save");
            Host.Run("tap \"5100\"");
            // Taps the autopay button, then keeps tapping each alert's primary button until no
            // alert remains, however many confirmations appear.
            for (var screen = Host.Run("tap autopayButton"); screen.Contains("viewAlertPrimaryButton");) screen = Host.Run("tap viewAlertPrimaryButton");
            Host.Run("back");

            // The billing tab shows the last four digits of the new autopay card.
            Assert.Contains("account_text_view Caption2TextView \"5100\"", Host.Run("tab 1"));
        }
    }
}
