/*
 * Represents one line of a bill statement as Json.NET reads it: identifiers, device and plan types
 * carried as enum names, charges, usage totals and paired devices, with the line name URL-decoded
 * whenever it is read.
 */
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class AccountLine
    {
        [JsonProperty("lineName")]
        private string _name { get; set; }
        public string Name
        {
            // A stored "My+Line%21" reads as "My Line!"; the setter keeps text as given, so a plus
            // sign set here also reads back as a space.
            get => HttpUtility.UrlDecode(_name);
            set => _name = value;
        }

        [JsonProperty("lineNumber")]
        public string LineNumber { get; set; }

        [JsonProperty("lineId")]
        public string LineId { get; set; }

        [JsonProperty("deviceType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PhysicalDeviceType DeviceType { get; set; }

        [JsonProperty("planId")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PlanType PlanType { get; set; }

        [JsonProperty("monthlyCharges")]
        public List<MonthlyCharge> MonthlyCharges { get; set; }

        [JsonProperty("usageTotals")]
        public UsageTotals UsageTotals { get; set; }

        [JsonProperty("serviceUsageTotals")]
        public ServiceUsageTotals ServiceUsageTotals { get; set; }

        [JsonProperty("pairedDevices")]
        public List<PairedDevice> PairedDevices { get; set; }


    }
}
