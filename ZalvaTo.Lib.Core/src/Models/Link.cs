/*
 * Maps an article link, with the article URL field going to Url and text going to Title.
 */
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class Link
    {
        [JsonProperty("zendeskArticleUrl")]
        public string Url { get; set; }
        [JsonProperty("text")]
        public string Title { get; set; }
    }
}
