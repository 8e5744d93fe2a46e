/*
 * Maps the result of a one-time payment: balance segment, status and reason, amount applied, date,
 * confirmation number and payment method details.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;
using System;

namespace ZalvaTo.Lib.Core.Models
{
    public class OneTimePaymentResponse
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public BalanceSegment BalanceSegment { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentStatus PaymentStatus { get; set; }
        public string PaymentStatusReason { get; set; }
        public decimal PaymentAmountApplied { get; set; }
        [JsonProperty("paymentDate")]
        public DateTime PaymentDate { get; set; }
        public string ConfirmationNumber { get; set; }
        /// <summary>
        /// The JSON mopNumber field lands in LastFourCN.
        /// </summary>
        [JsonProperty("mopNumber")]
        public string LastFourCN { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentType PaymentType { get; set; }
        /// <summary>
        /// CardType uses the project's null-check converter, while the other enums here use
        /// StringEnumConverter.
        /// </summary>
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CreditCardType CardType { get; set; }
    }
}
