using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// One offered campaign, named by its type.
    /// </summary>
    public class CampaignDTO
    {
        [JsonProperty("campaignId"), JsonConverter(typeof(StringEnumConverter))]
        public CampaignType CampaignId { get; set; }
    }
}
