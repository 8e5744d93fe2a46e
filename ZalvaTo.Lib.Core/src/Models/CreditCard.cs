/*
 * A saved payment card: expiring-soon flag, card type, expiration date, number and authorization
 * number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class CreditCard
    {
        [JsonProperty("expiringSoon")]
        public bool ExpiringSoon { get; set; }

        /// <summary>
        /// Card type goes through StringToEnumWithNullCheckConverter; the expiration date stays a
        /// raw string and is not parsed here.
        /// </summary>
        [JsonProperty("type")]
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CreditCardType CardType { get; set; }

        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("paymentAuthorizationNumber")]
        public string PaymentAuthorizationNumber { get; set; }
    }
}
