using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Clients.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// One support content group; GroupDTOConverter reads it from "type" and "tiles" or
    /// "categories", so Values holds SupportArticle or SupportCategory items.
    /// </summary>
    [JsonConverter(typeof(GroupDTOConverter))]
    public class GroupDTO
    {
        public GroupType Type { get; set; }

        public List<object> Values { get; set; }
    }
}
