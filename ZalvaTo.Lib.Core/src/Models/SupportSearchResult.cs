/*
 * A page of support search results along with the total hit count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace ZalvaTo.Lib.Core.Models
{
    public class SupportSearchResult
    {
        public int TotalSize { get; set; }

        /// <summary>
        /// Mapped to the capitalised JSON key "Results".
        /// </summary>
        [JsonProperty("Results")]
        public List<SupportSearchArticle> Articles { get; set; }
    }
}
