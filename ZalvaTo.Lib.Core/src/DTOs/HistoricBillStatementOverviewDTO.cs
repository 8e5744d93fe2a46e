using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Past statements grouped by status. Derives from the list DTO so the deprecated call, which
    /// returns this type, still reads as HistoricBillStatementOverviewListDTO.
    /// </summary>
    public class HistoricBillStatementOverviewDTO : HistoricBillStatementOverviewListDTO
    {
        [JsonProperty("pastDueStatementOverviews")]
        public List<HistoricBillStatementOverview> PastDueStatementOverviews { get; set; }

        [JsonProperty("scheduledStatementOverviews")]
        public List<HistoricBillStatementOverview> ScheduledStatementOverviews { get; set; }

        [JsonProperty("paidStatementOverviews")]
        public List<HistoricBillStatementOverview> PaidStatementOverviews { get; set; }
    }
}
