/*
 * Carries a payment status, read by member name, and the amount applied; both bind by property
 * name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class OTMPStatus
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentStatus PaymentStatus { get; set; }
        public decimal PaymentAmountApplied { get; set; }
    }
}
