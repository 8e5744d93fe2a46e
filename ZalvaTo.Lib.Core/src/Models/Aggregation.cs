/*
 * A named total with a sum and item count from the statement JSON; the type goes through
 * StringToEnumWithNullCheckConverter.
 */
using ZalvaTo.Lib.Core.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class Aggregation
    {
        [JsonProperty("aggregateName")]
        public string Name { get; set; }

        [JsonProperty("aggregateSum")]
        public decimal Sum { get; set; }

        [JsonProperty("aggregateCount")]
        public int Count { get; set; }

        [JsonProperty("aggregateType")]
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public AggregationType AggregationType { get; set; }

        /// <summary>
        /// No JsonProperty here, so Json.NET binds this by its own name.
        /// </summary>
        public int SortOrder { get; set; }
    }
}
