/*
 * Holds one automatic-payment card as read from JSON. Each property is bound to a fixed JSON key,
 * and the two enum fields are read through the project's string-to-enum converter instead of
 * Newtonsoft's default number handling.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;
using System;

namespace ZalvaTo.Lib.Core.Models
{
    public class AutoPayMethod
    {
        [JsonProperty("cardType")]
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CreditCardType CardType { get; set; }

        [JsonProperty("lastFourCN")]
        public string LastFourCN { get; set; }

        /// <summary>
        /// Parsed into a DateTime, while the expiry date below stays a raw string exactly as
        /// received.
        /// </summary>
        [JsonProperty("autoPayDate")]
        public DateTime AutoPayDate { get; set; }

        [JsonProperty("cardStatus")]
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public CardStatus CardStatus { get; set; }

        [JsonProperty("expDate")]
        public string ExpiryDate { get; set; }
    }
}
