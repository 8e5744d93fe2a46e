/*
 * A support article with a title, a summary and a link.
 */
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class SupportArticle
    {
        [JsonProperty]
        public string Title { get; set; }

        /// <summary>
        /// Filled from the JSON key "body".
        /// </summary>
        [JsonProperty("body")]
        public string Summary { get; set; }

        [JsonProperty]
        public Link Link { get; set; }
    }
}
