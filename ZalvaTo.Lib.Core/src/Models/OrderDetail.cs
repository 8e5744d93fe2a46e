/*
 * Maps one order item for a line: line identity, optional status, quantity and product details.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class OrderDetail
    {
        public string LineId { get; set; }
        public string LineName { get; set; }
        public string LineNumber { get; set; }
        /// <summary>
        /// Nullable, so a missing status stays null instead of taking the enum's zero value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public Enums.LineStatusType? LineStatus { get; set; }
        public int Quantity { get; set; }
        public ProductDetails ProductDetails { get; set; }
    }
}
