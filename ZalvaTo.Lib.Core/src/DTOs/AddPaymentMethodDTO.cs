/*
 * Carries a new card's fields to the service as JSON. Each property is written under the name in
 * its JsonProperty, which can differ from the C# name: IsDefault goes out as "defaultMop" and
 * KeyID as "keyId".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Request body for adding a card; same JSON names as UpdatePaymentMethodDTO.
    /// </summary>
    public class AddPaymentMethodDTO
    {
        [JsonProperty("defaultMop")]
        public bool IsDefault { get; set; }

        /// <summary>
        /// StringEnumConverter writes PaymentType as its member name instead of its number.
        /// </summary>
        [JsonProperty("paymentType"), JsonConverter(typeof(StringEnumConverter))]
        public PaymentType PaymentType { get; set; }

        /// <summary>
        /// CardType uses the project's StringToEnumWithNullCheckConverter instead of
        /// StringEnumConverter.
        /// </summary>
        [JsonProperty("cardType"), JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CreditCardType CardType { get; set; }

        [JsonProperty("number")]
        public string CardNumber { get; set; }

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
        /// BillingAddress nests as one object holding the inherited Address fields plus firstName,
        /// lastName and country.
        /// </summary>
        [JsonProperty("billingAddress")]
        public BillingAddressDTO BillingAddress { get; set; }
    }
}
