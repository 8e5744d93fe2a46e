/*
 * A support category that can nest further categories under itself, together with its own list of
 * articles.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class SupportCategory
    {
        public string Name { get; set; }

        /// <summary>
        /// Read from "categories". Each entry is itself a SupportCategory, so the tree can go to
        /// any depth.
        /// </summary>
        [JsonProperty("categories")]
        public IList<SupportCategory> SubCategories { get; set; }

        [JsonProperty("contentLinks")]
        public IList<SupportArticle> Articles { get; set; }
    }
}
