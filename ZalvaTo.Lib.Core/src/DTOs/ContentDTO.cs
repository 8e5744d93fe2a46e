using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Support content as a list of article and category groups.
    /// </summary>
    public class ContentDTO
    {
        [JsonProperty("groups")]
        public List<GroupDTO> Groups { get; set; }
    }
}
