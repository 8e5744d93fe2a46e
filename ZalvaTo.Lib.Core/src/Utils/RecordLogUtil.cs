/*
 * Builds the labels and filter choices for a usage record log: titles and accessibility text for
 * calls, texts and data, the combined plan-type heading, and the plan-type filters offered for
 * each activity. The filter builders read ServiceUsageTotals through null-conditional access, so a
 * missing totals object or section drops that filter instead of throwing. GetSelectedPlanTypeIndex
 * maps a chosen filter back to its position in one of those lists.
 */
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public class RecordLogUtil
    {
        public static string GetTitleForActivityType(RecordLogActivityType type)
        {
            switch (type)
            {
                case RecordLogActivityType.Voice:
                    return LocalizedStrings.RecordLog_Calls;
                case RecordLogActivityType.Text:
                    return LocalizedStrings.RecordLog_Texts;
                case RecordLogActivityType.Data:
                    return LocalizedStrings.RecordLog_Data;
                default:
                    // Activity types other than voice, text and data get null here, whereas
                    // DetermineRecordLogPlanTypeDisplay falls back to an empty string.
                    return null;
            }
        }

        public static string DetermineAccessibilityTextForDirectionImage(string imageName)
        {
            // Only this exact image name counts as incoming; any other name, including null, is
            // announced as outgoing.
            return imageName == "ki_arrow_down_left" ? LocalizedStrings.Accessibility_RecordLogIncoming : LocalizedStrings.Accessibility_RecordLogOutgoing;
        }

        public static string DetermineAccessibilityTextForTimeAndPlace(string timeAndPlace)
        {
            // Replaces every occurrence of the two letters, so "3:15 PM ET" becomes "3:15 PM
            // Eastern Time".
            return timeAndPlace.Replace("ET", "Eastern Time");
        }

        public static string DetermineRecordLogPlanTypeDisplay(RecordLogActivityType activityType, RecordLogPlanType planType)
        {
            var activityTypeDisplay = string.Empty;
            switch (activityType)
            {
                case RecordLogActivityType.Voice:
                    activityTypeDisplay = LocalizedStrings.RecordLog_Calls;
                    break;

                case RecordLogActivityType.Text:
                    activityTypeDisplay = LocalizedStrings.RecordLog_Texts;
                    break;

                case RecordLogActivityType.Data:
                    activityTypeDisplay = LocalizedStrings.RecordLog_Data;
                    break;
            }

            var planTypeDisplay = string.Empty;
            switch (planType)
            {
                case RecordLogPlanType.All:
                    planTypeDisplay = LocalizedStrings.RecordLog_AllFormat;
                    break;

                case RecordLogPlanType.Domestic:
                    planTypeDisplay = LocalizedStrings.RecordLog_DomesticFormat;
                    break;

                case RecordLogPlanType.InternationalLongDistance:
                    planTypeDisplay = LocalizedStrings.RecordLog_InternationalLongDistanceFormat;
                    break;

                case RecordLogPlanType.InternationalRoaming:
                    planTypeDisplay = LocalizedStrings.RecordLog_InternationalRoamingFormat;
                    break;
            }

            // The plan-type resource is the format string and the activity label is its argument.
            // If the plan type matched no case, the format is empty and so is the result.
            return string.Format(planTypeDisplay, activityTypeDisplay);
        }

        public static List<RecordLogPlanType> GetFilterableCallRecordLogPlanTypes(ServiceUsageTotals serviceUsageTotals)
        {
            var planTypes = new List<RecordLogPlanType>();

            // A lifted comparison on a null total is false, so absent sections add nothing.
            // Example: 3 domestic calls and 1 roaming call give [All, Domestic,
            // InternationalRoaming].
            if (serviceUsageTotals?.Domestic?.CallsTotal > 0)
            {
                planTypes.Add(RecordLogPlanType.Domestic);
            }

            if (serviceUsageTotals?.InternationalLongDistance?.CallsTotal > 0)
            {
                planTypes.Add(RecordLogPlanType.InternationalLongDistance);
            }

            if (serviceUsageTotals?.InternationalRoaming?.CallsTotal > 0)
            {
                planTypes.Add(RecordLogPlanType.InternationalRoaming);
            }

            // All is offered only when at least two specific filters exist. A single filter is
            // returned alone, and no usage gives an empty list.
            if (planTypes.Count > 1)
            {
                planTypes.Insert(0, RecordLogPlanType.All);
            }

            return planTypes;
        }

        public static List<RecordLogPlanType> GetFilterableTextRecordLogPlanTypes(ServiceUsageTotals serviceUsageTotals)
        {
            var planTypes = new List<RecordLogPlanType>();

            var domestic = false;
            var internationalLongDistance = false;

            // Domestic and long-distance messages only count toward the All decision; they are
            // never added as filters. Example: 5 domestic and 2 roaming messages give [All,
            // InternationalRoaming], while domestic plus long-distance messages with no roaming
            // give [All].
            domestic |= serviceUsageTotals?.Domestic?.MessagesTotal > 0;
            internationalLongDistance |= serviceUsageTotals?.InternationalLongDistance?.MessagesTotal > 0;

            if (serviceUsageTotals?.InternationalRoaming?.MessagesTotal > 0)
            {
                planTypes.Add(RecordLogPlanType.InternationalRoaming);
            }

            var totalPlanTypes = planTypes.Count + System.Convert.ToInt32(domestic) + System.Convert.ToInt32(internationalLongDistance);
            if (totalPlanTypes > 1)
            {
                planTypes.Insert(0, RecordLogPlanType.All);
            }

            return planTypes;
        }

        public static List<RecordLogPlanType> GetFilterableDataRecordLogPlanTypes(ServiceUsageTotals serviceUsageTotals)
        {
            var planTypes = new List<RecordLogPlanType>();

            // Data offers only a roaming filter and never adds All.
            if (serviceUsageTotals?.InternationalRoaming?.DataTotal > 0)
            {
                planTypes.Add(RecordLogPlanType.InternationalRoaming);
            }

            return planTypes;
        }

        public static int GetSelectedPlanTypeIndex(IList<RecordLogPlanType> planTypes, RecordLogPlanType SelectedPlanType)
        {
            var index = planTypes.IndexOf(SelectedPlanType);

            // A selection not in the list, or an empty list, falls back to index 0.
            return index <= -1 ? 0 : index;
        }
    }
}
