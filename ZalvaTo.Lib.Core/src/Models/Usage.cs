/*
 * One line's usage for a single billing cycle, with its start and end dates.
 */
using System;
namespace ZalvaTo.Lib.Core.Models
{
    public class Usage
    {
        public DateTime CycleStartDate { get; set; }

        public DateTime CycleEndDate { get; set; }

        public LineUsage LineUsage { get; set; }
    }
}
