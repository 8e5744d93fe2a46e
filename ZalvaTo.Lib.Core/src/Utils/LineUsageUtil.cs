/*
 * Null-safe plan checks for a line, handing the plan type of a LineSummary or a LineUsage to
 * PlanUtil, plus a formatter for a gigabyte usage figure.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class LineUsageUtil
    {
        public static bool IsByTheGigLine(LineSummary line)
        {
            return line != null && PlanUtil.IsByTheGigPlan(line.PlanType);
        }

        public static bool IsByTheGigLine(LineUsage line)
        {
            return line != null && PlanUtil.IsByTheGigPlan(line.Type);
        }

        public static bool IsUnlimitedLine(LineSummary line)
        {
            return line != null && PlanUtil.IsUnlimitedPlan(line.PlanType);
        }

        /// <summary>
        /// Uses the non-rounding formatter, not the one used for rates, then appends the localized
        /// GB unit.
        /// </summary>
        public static string PrettyPrintUsage(double usage)
        {
            return $"{usage.ToDoubleWithDecimalPointsWithoutRounding()} {LocalizedStrings.Activity_GB}";
        }
    }
}
