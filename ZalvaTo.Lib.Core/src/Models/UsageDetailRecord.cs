/*
 * A single usage event on a line, such as a call, message or data session. It records plan and
 * activity type, call direction, origin and destination places, when it happened, the other
 * number, its length, its cost and whether it went over Wi-Fi.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Clients.Converters;
using ZalvaTo.Lib.Core.Enums;
using System;
namespace ZalvaTo.Lib.Core.Models
{
    public class UsageDetailRecord
    {
        public string LineNumber { get; set; }

        /// <summary>
        /// The three enums in this record are read and written as member names, not numbers.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public UsagePlanType PlanType { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public UsageActivityType ActivityType { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public CallDirection CallDirection { get; set; }

        public string ToCity { get; set; }

        public string ToState { get; set; }

        public string ToCountry { get; set; }

        public string FromCity { get; set; }

        public string FromState { get; set; }

        public string FromCountry { get; set; }

        /// <summary>
        /// The timestamp is parsed through the project's DateConverter instead of Newtonsoft's
        /// default date handling.
        /// </summary>
        [JsonConverter(typeof(DateConverter))]
        public DateTime ActivityTimestamp { get; set; }

        public string CallNumber { get; set; }

        /// <summary>
        /// Doubles, so fractional lengths and costs are kept. This type does not fix their units.
        /// </summary>
        public double ActivityLength { get; set; }

        public double Cost { get; set; }

        public bool Wifi { get; set; }
    }
}
