/*
 * One search hit: id, link and summary text.
 */
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class SupportSearchArticle
    {
        public string Id { get; set; }

        public Link Link { get; set; }

        public string Summary { get; set; }
    }
}
