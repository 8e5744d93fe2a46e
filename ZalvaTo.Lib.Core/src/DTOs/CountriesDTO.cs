using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Countries matching a name search.
    /// </summary>
    public class CountriesDTO
    {
        [JsonProperty("countries")]
        public List<Country> Countries { get; set; }
    }
}
