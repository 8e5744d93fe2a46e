/*
 * Exercises the card path below the screens. It signs in through the authentication service,
 * encrypts the card number and CVV with the WebView JavaScript provider, and posts the encrypted
 * fields with a billing address through the PCI client. Only the last four digits go out in plain
 * form. The single test expects the server to refuse the number with a bad-request exception that
 * carries the reason.
 */
using System.Threading.Tasks;
using Android.Webkit;
using Xunit;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.PCI.Android.WebViewJavaScript;
using ZalvaTo.PCI.Core.Clients.Interfaces;
using ZalvaTo.PCI.Core.Extensions;
using ZalvaTo.Stubs.AndroidHost;

namespace ZalvaTo.Tests
{
    /// <summary>
    /// A card encrypted by the embedded processor script in the WebView stand-in, posted through PCIAppClient.
    /// </summary>
    [Collection(nameof(AppFixture))]
    public class PaymentCardTests
    {
        private static async Task AddCard(string pan)
        {
            await DependencyContainer.Get<IAuthenticationService>().Authenticate("pat", "Passw0rd!", false, null);
            // The WebView is built with a null context; the assertion after it checks that the
            // encrypted number differs from the plain one, so the test fails if the number passes
            // through unencrypted.
            var encrypted = await WebViewJSProvider.NewInstance(new WebView(null)).EncryptPanAndCVV(pan.CreateSecureString(), "123".CreateSecureString());
            Assert.NotEqual(pan, encrypted.EncryptedCardNumber);
            await DependencyContainer.Get<IPCIAppClient>().PostMobilePaymentMethod(new AddPaymentMethodDTO
            {
                CardType = CreditCardType.Visa, CardNumber = pan.Substring(pan.Length - 4), ExpirationDate = "10/2031", Available = true,
                EncryptedCardNumber = encrypted.EncryptedCardNumber, EncryptedCvv = encrypted.EncryptedCvv, CryptCard = encrypted.CryptCard,
                KeyID = encrypted.KeyID, KeyPhase = encrypted.KeyPhase,
                BillingAddress = new BillingAddressDTO { FirstName = "Pat", LastName = "Morgan", Address1 = "200 Elm St", City = "Pittsburgh", State = "PA", Zip = "15222", Country = "US" }
            });
        }

        [Fact]
        public void ACardNumberFailingLuhnIsRefused()
        {
            // Host.Call runs the async AddCard, and the exception surfaces from it; the response
            // body is then read synchronously to find the refusal text.
            var refusal = Assert.Throws<ApiBadRequestException>(() => Host.Call(() => AddCard("4000056655665557")));
            Assert.Contains("Invalid card number", refusal.HttpResponseMessage.Content.ReadAsStringAsync().Result);
        }
    }
}
