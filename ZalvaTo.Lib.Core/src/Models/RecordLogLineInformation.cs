/*
 * Captures one account line's usage for a single billing cycle, together with the cycle's dates,
 * offset and statement version.
 */
using System;
namespace ZalvaTo.Lib.Core.Models
{
    public class RecordLogLineInformation
    {
        /// <summary>
        /// When accountLine is null, LineName, LineId and LineNumber become null. The totals become
        /// fresh objects, so readers can use UsageTotals and ServiceUsageTotals without a null
        /// check. A null accountLine therefore gives UsageTotals with CallsTotal 0, MessagesTotal 0
        /// and DataTotal 0. The fallback ServiceUsageTotals still has null Domestic,
        /// InternationalLongDistance and InternationalRoaming.
        /// </summary>
        public RecordLogLineInformation(DateTime cycleStartDate, DateTime cycleEndDate, AccountLine accountLine, int cycleOffset, int statementVersion)
        {
            LineName = accountLine?.Name;
            LineId = accountLine?.LineId;
            LineNumber = accountLine?.LineNumber;
            // The fallback also applies when the line exists but its own UsageTotals is null.
            UsageTotals = accountLine?.UsageTotals ?? new UsageTotals();
            ServiceUsageTotals = accountLine?.ServiceUsageTotals ?? new ServiceUsageTotals();
            CycleOffset = cycleOffset;
            CycleStartDate = cycleStartDate;
            CycleEndDate = cycleEndDate;
            StatementVersion = statementVersion;
        }

        public int CycleOffset { get; set; }

        public string LineName { get; set; }

        public UsageTotals UsageTotals { get; set; }

        public ServiceUsageTotals ServiceUsageTotals { get; set; }

        public string LineId { get; set; }

        public string LineNumber { get; set; }

        public DateTime CycleStartDate { get; set; }

        public DateTime CycleEndDate { get; set; }

        public int StatementVersion { get; set; }
    }
}
