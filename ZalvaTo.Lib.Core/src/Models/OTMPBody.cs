/*
 * Carries a one-time payment body: balance segment, amount, token, payment and card type, and
 * mopNumber. Every property has an explicit JSON name, so the lower-case C# names do not change
 * the wire format.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class OTMPBody
    {
        [JsonProperty("balanceSegment")]
        [JsonConverter(typeof(StringEnumConverter))]
        public BalanceSegment balanceSegment { get; set; }
        [JsonProperty("paymentAmount")]
        public decimal paymentAmount { get; set; }
        [JsonProperty("token")]
        public string token { get; set; }
        [JsonProperty("paymentType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentType paymentType { get; set; }
        /// <summary>
        /// cardType goes through the project's null-check converter, while the other two enums use
        /// StringEnumConverter.
        /// </summary>
        [JsonProperty("cardType")]
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CreditCardType cardType { get; set; }
        [JsonProperty("mopNumber")]
        public string mopNumber { get; set; }
    }
}
