/*
 * Holds one stored payment method as read from or written to JSON, with each property bound to a
 * camelCase key. The paymentType enum goes through Newtonsoft's StringEnumConverter, so it travels
 * as its name, and the card type goes through the library's own
 * StringToEnumWithNullCheckConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.DTOs
{
    public class PaymentMethodDTO
    {
        [JsonProperty("mopId")]
        public ulong PaymentMethodId { get; set; }

        [JsonProperty("defaultMop")]
        public bool IsDefault { get; set; }

        [JsonProperty("paymentType"), JsonConverter(typeof(StringEnumConverter))]
        public PaymentType PaymentType { get; set; }

        [JsonProperty("cardType"), JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CreditCardType CardType { get; set; }

        [JsonProperty("number")]
        public string Last4CN { get; set; }

        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("expiringSoon")]
        public bool ExpiringSoon { get; set; }

        [JsonProperty("expired")]
        public bool Expired { get; set; }

        [JsonProperty("available")]
        public bool Available { get; set; }

        /// <summary>
        /// Nested address object, left null when the key is absent or null in the JSON.
        /// </summary>
        [JsonProperty("billingAddress")]
        public BillingAddressDTO BillingAddress { get; set; }
    }
}
