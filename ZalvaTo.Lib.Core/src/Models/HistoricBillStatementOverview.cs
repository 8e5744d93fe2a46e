/*
 * Maps one past bill statement from JSON: date, balance, cycle offset, description, statement ID
 * and title. Type is read as a StatementType member name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class HistoricBillStatementOverview
    {
        /// <summary>
        /// Not nullable, so a statement with no date field keeps DateTime.MinValue.
        /// </summary>
        [JsonProperty("date")]
        public DateTime Date { get; set; }
        [JsonProperty("balance")]
        public decimal Balance { get; set; }
        [JsonProperty("cycleOffset")]
        public int CycleOffset { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("statementId")]
        public string StatementId { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("type")]
		[JsonConverter(typeof(StringEnumConverter))]
		public StatementType Type { get; set; }
    }
}
