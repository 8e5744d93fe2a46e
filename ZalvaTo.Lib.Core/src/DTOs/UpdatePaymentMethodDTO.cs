/*
 * Carries a payment-method update as JSON. It uses the same mopId, type, card, expiry, token,
 * availability and billing-address keys as the read model, drops the expiry flags, and adds
 * encrypted card fields, key identifiers and a requiresNewToken flag. Enum handling matches the
 * read model: StringEnumConverter for paymentType and the custom null-checking converter for
 * cardType.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.DTOs
{
    public class UpdatePaymentMethodDTO
    {
        [JsonProperty("mopId")]
        public ulong PaymentMethodId { get; set; }

        [JsonProperty("defaultMop")]
        public bool IsDefault { get; set; }

        [JsonProperty("paymentType"),JsonConverter(typeof(StringEnumConverter))]
        public PaymentType PaymentType { get; set; }

        [JsonProperty("cardType"), JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CreditCardType CardType { get; set; }

        [JsonProperty("number")]
        public string Last4CN { get; set; }

        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("available")]
        public bool Available { get; set; }

        [JsonProperty("cryptCard")]
        public string CryptCard { get; set; }

        [JsonProperty("encryptedCvv")]
        public string EncryptedCvv { get; set; }

        [JsonProperty("encryptedCardNumber")]
        public string EncryptedCardNumber { get; set; }

        [JsonProperty("keyId")]
        public string KeyID { get; set; }

        [JsonProperty("keyPhase")]
        public string KeyPhase { get; set; }

        /// <summary>
        /// This is a plain bool, so it serializes as false when never set.
        /// </summary>
        [JsonProperty("requiresNewToken")]
        public bool RequiresNewToken { get; set; }

        [JsonProperty("billingAddress")]
        public BillingAddressDTO BillingAddress { get; set; }
    }
}
