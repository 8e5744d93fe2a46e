/*
 * One payment toward a balance segment: amount, token, payment and card types, and a mopNumber
 * value, with each enum read through StringToEnumWithNullCheckConverter.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Converters;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class BalanceSegmentPaymentObject
    {
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public BalanceSegment BalanceSegment { get; set; }

        public decimal PaymentAmount { get; set; }

        public string Token { get; set; }

        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public PaymentType PaymentType { get; set; }

        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CreditCardType CardType { get; set; }

        /// <summary>
        /// The JSON key is mopNumber, not the property's name.
        /// </summary>
        [JsonProperty("mopNumber")]
        public string LastFourCN { get; set; }

    }
}
