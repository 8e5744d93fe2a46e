using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Bundled navigation tree, keyed by item; capitalized JSON keys like its elements.
    /// </summary>
    public class EmbeddedNavConfigDTO
    {
        [JsonProperty("NavElements")]
        public Dictionary<NavItemType, EmbeddedNavElement> NavElements { get; set; }
    }
}
