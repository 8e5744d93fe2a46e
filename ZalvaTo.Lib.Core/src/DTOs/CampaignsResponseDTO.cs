using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Request body telling the service what became of the listed campaigns.
    /// </summary>
    public class CampaignsResponseDTO
    {
        [JsonProperty("campaigns")]
        public List<CampaignResponseDTO> Campaigns { get; set; }
    }
}
