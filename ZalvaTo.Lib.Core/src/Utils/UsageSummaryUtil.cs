/*
 * Aggregates the per-line summaries of an ActivitySummaryDTO, and the line usages of a
 * UsageSummary, into account-level flags and data totals, and builds the header, quantity and cost
 * strings for a summary row. Lines are classified by LineUsageUtil's by-the-gig and unlimited
 * predicates, so the totals here follow whatever those predicates decide. A null summary or a null
 * line collection yields false or 0 rather than an exception. An empty collection produces the
 * same results through Any and Sum.
 */
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class UsageSummaryUtil
    {
        /// <summary>
        /// Only Voice, Text and Data have headings; DetermineLineHeader throws KeyNotFoundException
        /// for any other SummaryActivityType.
        /// </summary>
        private static readonly Dictionary<SummaryActivityType, string> PrimaryUsageSummaryToLineHeadingText = new Dictionary<SummaryActivityType, string>
        {
            { SummaryActivityType.Voice, LocalizedStrings.UsageSummary_Talk_LineHeader },
            { SummaryActivityType.Text, LocalizedStrings.UsageSummary_Text_LineHeader },
            { SummaryActivityType.Data, LocalizedStrings.UsageSummary_Data_LineHeader }
        };

        public static bool HasByTheGigAccountLine(ActivitySummaryDTO summary)
        {
            if(summary?.LineSummaries == null)
            {
                return false;
            }

            return summary.LineSummaries.Any(LineUsageUtil.IsByTheGigLine);
        }
        public static bool HasUnlimitedAccountLine(ActivitySummaryDTO summary)
        {
            if (summary?.LineSummaries == null)
            {
                return false;
            }

            return summary.LineSummaries.Any(LineUsageUtil.IsUnlimitedLine);
        }

        /// <summary>
        /// Sums DataTotal over the lines whose PlanType appears in planTypes; an empty planTypes
        /// list matches nothing and gives 0.
        /// </summary>
        public static double CalculateTotalDataUsage(ActivitySummaryDTO summary, List<PlanType> planTypes)
        {
            if (summary == null || summary?.LineSummaries == null)
            {
                return 0;
            }
            
            double totalDataUsage = summary.LineSummaries
                .Where(line => planTypes.Contains(line.PlanType))
                .Select(line => line.DataTotal)
                .Sum();

            return totalDataUsage;
        }
        public static double CalculateTotalByTheGigDataUsage(ActivitySummaryDTO summary)
        {
            if(summary == null || summary?.LineSummaries == null)
            {
                return 0;
            }

            var byTheGigLines = summary.LineSummaries.Where(LineUsageUtil.IsByTheGigLine);
            return byTheGigLines.Select(l => l.DataTotal).Sum();
        }

        public static double CalculateTotalByTheGigDataUsage(UsageSummary usageSummary)
        {
            if (usageSummary == null || usageSummary?.LineUsages == null)
            {
                return 0;
            }

            // This overload sums TotalGigabytesUsed from the UsageSummary line usages, whereas the
            // DTO overload sums DataTotal from LineSummaries.
            var byTheGigLines = usageSummary.LineUsages.Where(LineUsageUtil.IsByTheGigLine);
            return byTheGigLines.Select(l => l.TotalGigabytesUsed).Sum();
        }

        public static double CalculateTotalUnlimitedDataUsage(ActivitySummaryDTO summary)
        {
            if (summary == null || summary?.LineSummaries == null)
            {
                return 0;
            }

            var unlimitedLines = summary.LineSummaries.Where(LineUsageUtil.IsUnlimitedLine);
            return unlimitedLines.Select(l => l.DataTotal).Sum();
        }
        /// <summary>
        /// Sums DataTotal over every line with no plan filter, so it equals the by-the-gig total
        /// plus the unlimited total only when each line matches exactly one of the two predicates.
        /// </summary>
        public static double CalculateTotalUsage(ActivitySummaryDTO summary)
        {
            if (summary == null || summary?.LineSummaries == null)
            {
                return 0;
            }

            return summary.LineSummaries.Select(l => l.DataTotal).Sum();
        }

        /// <summary>
        /// True only when the account has at least one by-the-gig line and at least one unlimited
        /// line; any other mix of plans counts as false.
        /// </summary>
        public static bool HasMultiplePlanTypes(ActivitySummaryDTO summary)
        {
            return HasByTheGigAccountLine(summary) && HasUnlimitedAccountLine(summary);
        }

        public static bool HasMultipleLines(ActivitySummaryDTO summary)
        {
            // A null summary or null list turns the comparison into null > 1, which is false, as
            // is a single line.
            return summary?.LineSummaries?.Count > 1;
        }

        public static string DetermineLineHeader(SummaryActivityType summaryActivityType)
        {
            return PrimaryUsageSummaryToLineHeadingText[summaryActivityType];
        }

        public static string DetermineLineInformationText(SummaryData summaryData)
        {
            // The unit pair depends on the activity type: texts get a count word plus a per-text
            // unit, voice uses the voice unit twice, and data uses the summary's own DataUsageUnit
            // twice.
            var (activityTypeUnit, dataUsageUnit) = DetermineActivityAndDataUsageUnits(summaryData.TotalActivityLength, summaryData.DataUsageUnit, summaryData.ActivitySummaryType);

            return $"{summaryData.TotalActivityLength} {activityTypeUnit} ({LocalizedStrings.DollarSign}{summaryData.Cost.ToDoubleWithDecimalPoints(2)}/{dataUsageUnit})";
        }

        public static string DetermineLineCost(double totalCost)
        {
            return $"{LocalizedStrings.DollarSign}{totalCost.ToDoubleWithDecimalPoints(2)}";
        }

        /// <summary>
        /// Returns false when the selected key exceeds current usage. Otherwise, nonzero usage is
        /// compared with the threshold and zero usage returns true. For example, usage 5 with key 3
        /// and threshold 4 gives true; the same with a null threshold gives false, because the
        /// lifted comparison is false; usage 0 with key 0 gives true.
        /// </summary>
        public static bool ShouldUpdateSelectedTierThreshold(double currentUsage, int? selectedTierThreshold, int selectedKey)
        {
            if(selectedKey > currentUsage)
            {
                return false;
            }

            if (!Math.Abs(currentUsage).Equals(0d)) 
            {
                return currentUsage >= selectedTierThreshold;
            }

            return true;
        }

        #region PrivateMethods
        private static (string activityTypeUnit, string dataUsageUnit) DetermineActivityAndDataUsageUnits(double total, string dataUsageUnit, SummaryActivityType activityType)
        {
            if (activityType == SummaryActivityType.Text)
            {
                // Only a total above 1 uses the plural text word, so both 0 and 1 read as
                // singular.
                return (total > 1 ? LocalizedStrings.UsageSummary_Texts : LocalizedStrings.UsageSummary_Text, LocalizedStrings.UsageSummary_Text_Unit);
            }
            else if (activityType == SummaryActivityType.Voice)
            {
                return (LocalizedStrings.UsageSummary_Voice_Unit, LocalizedStrings.UsageSummary_Voice_Unit);
            }

            return (dataUsageUnit, dataUsageUnit);
        }
        #endregion
    }
}
