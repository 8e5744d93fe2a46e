using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Past statements as one list, as the first API version returns them.
    /// </summary>
    public class HistoricBillStatementOverviewListDTO
    {
        [JsonProperty("statementOverviews")]
        public IList<HistoricBillStatementOverview> StatementOverviews { get; set; }
    }
}
