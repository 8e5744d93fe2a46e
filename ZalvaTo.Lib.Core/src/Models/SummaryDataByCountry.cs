/*
 * Groups activity summaries under one country name.
 */
using System.Collections.Generic;
namespace ZalvaTo.Lib.Core.Models
{
    public class SummaryDataByCountry
    {
        public string Country { get; set; }

        public IList<SummaryData> SummaryData { get; set; }
    }
}
