/*
 * Records one payment: amount, date, method, card type, number, confirmation and channel.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class PaymentInfoObject
    {
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Has no converter, unlike the card type and channel, so it gets Json.NET's default enum
        /// handling.
        /// </summary>
        public PaymentType PaymentType { get; set; }
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CreditCardType CardType { get; set; }
        /// <summary>
        /// The JSON number field maps to Last4CN.
        /// </summary>
        [JsonProperty("number")]
        public string Last4CN { get; set; }
        public string ConfirmationNumber { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentChannel PaymentChannel { get; set; }
    }
}
