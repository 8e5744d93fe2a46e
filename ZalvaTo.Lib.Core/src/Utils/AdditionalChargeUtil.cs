/*
 * Sums the amounts of a list of additional charges and formats the total as a dollar string.
 */
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class AdditionalChargeUtil
    {
        public static string GetFormattedTotalAmount(List<AdditionalCharge> additionalCharges)
        {
            // A null list is formatted as zero.
            return (additionalCharges?.Sum(a => a.Amount) ?? decimal.Zero).ToAmountWithDollarSignString(false);
        }
    }
}
