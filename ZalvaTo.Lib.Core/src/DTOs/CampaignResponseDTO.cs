using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// A campaign id with its disposition, both sent as enum member names.
    /// </summary>
    public class CampaignResponseDTO
    {
        [JsonProperty("campaignId")]
        public string CampaignId { get; set; }

        [JsonProperty("disposition")]
        public string Disposition { get; set; }
    }
}
