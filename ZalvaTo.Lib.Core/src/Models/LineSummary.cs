/*
 * Summarises one line from JSON: identity, plan, data total, status flags, device and activation
 * details, and any prospect device. The line name is stored raw and URL-decoded when read, and the
 * enum fields are carried as member names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Web;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class LineSummary
    {
        public string LineId { get; set; }
        /// <summary>
        /// Private, yet still bound to the lineName field because the JsonProperty attribute opts
        /// it in.
        /// </summary>
        [JsonProperty("lineName")]
        string _lineName { get; set; }
        /// <summary>
        /// Decodes on every read, so a stored "My%20Phone+2" comes back as "My Phone 2"; the setter
        /// stores the value unchanged.
        /// </summary>
        public string LineName { get
			{
                return HttpUtility.UrlDecode(_lineName);
            } set => _lineName = value;
        }
        public string LineNumber { get; set; }
        /// <summary>
        /// The planId field is read by member name into the PlanType enum.
        /// </summary>
        [JsonProperty("planId")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PlanType PlanType { get; set; }
        public string PlanName { get; set; }
        public double DataTotal { get; set; }
        [JsonProperty("lineStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public LineStatusType LineStatus { get; set; }
        /// <summary>
        /// The JSON throttled and is5G fields map to the differently named LineThrottled and
        /// IsDevice5GCapable flags.
        /// </summary>
        [JsonProperty("throttled")]
        public bool LineThrottled { get; set; }
        [JsonProperty("is5G")]
        public bool IsDevice5GCapable { get; set; }
        public bool PendingRatePlanChange { get; set; }
        public bool Is5GPlan { get; set; }
        [JsonProperty("deviceType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PhysicalDeviceType DeviceType { get; set; }
        [JsonProperty("callToActivate")]
        public bool CallToActivate { get; set; }
        [JsonProperty("activationType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ActivationType ActivationType { get; set; }
        [JsonProperty("activationStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ActivationStatusType ActivationStatus { get; set; }
        [JsonProperty("prospectDevice")]
        public ProspectDevice ProspectDevice { get; set; }
    }
}
