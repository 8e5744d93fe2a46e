/*
 * Summarizes one account line for display, combining its devices, paired devices, available plans,
 * current plan and status flags; the line name is URL-decoded on read as in AccountLine.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Enums;
using System.Collections.Generic;
using System.Web;

namespace ZalvaTo.Lib.Core.Models
{
    public class AccountLineSummary
    {
        public List<BaseDevice> Devices { get; set; }

        public IList<PairedDevice> PairedDevices { get; set; }

        [JsonProperty("AvailablePlans")]
        public List<AvailablePlanSummary> AvailablePlansSummary { get; set; }

        public string LineId { get; set; }

        [JsonProperty("lineName")]
        private string _lineName { get; set; }

        public string LineName
        {
            get => HttpUtility.UrlDecode(_lineName);
            set => _lineName = value;
        }

        public string LineNumber { get; set; }

        [JsonProperty("planId")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PlanType CurrentPlanType { get; set; }

        [JsonProperty("planName")]
        public string CurrentPlanName { get; set; }

        public double DataTotal { get; set; }

        /// <summary>
        /// Without a converter this enum is written as its numeric value.
        /// </summary>
        public LineStatusType LineStatus { get; set; }

        public bool Throttled { get; set; }

        public bool Is5G { get; set; }

        public bool Is5GPlan { get; set; }

        [JsonProperty("prospectDevice")]
        public ProspectDevice ProspectDevice { get; set; }
    }
}
