/*
 * Pairs a list of per-cycle usage details with a separate integer total count.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    public class UsageDetailsDTO
    {
        public List<UsageDetails> CycleUsageDetails { get; set; }

        public int TotalCount { get; set; }
    }
}
