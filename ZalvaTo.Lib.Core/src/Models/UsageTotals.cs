/*
 * Call, message and data totals. Data is a double, so it can hold fractional amounts.
 */
namespace ZalvaTo.Lib.Core.Models
{
    public class UsageTotals
    {
        public int CallsTotal { get; set; }

        public int MessagesTotal { get; set; }

        public double DataTotal { get; set; }
    }
}
