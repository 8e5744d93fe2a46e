using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Campaigns currently offered to the account.
    /// </summary>
    public class CampaignsDTO
    {
        [JsonProperty("campaigns")]
        public List<CampaignDTO> Campaigns { get; set; }
    }
}
