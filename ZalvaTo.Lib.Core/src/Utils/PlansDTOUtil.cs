using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.Utils
{
    /// <summary>
    /// Extension helpers for reading plan copy and ordering line overview dictionaries.
    /// </summary>
    public static class PlansDTOUtil
    {
        /// <summary>
        /// Util method to get plan CopyText from Plans Dto based on Plan Category
        /// </summary>
        /// <param name="plansDTO">The plans DTO from which we need to get CopyText.</param>
        /// <param name="planType">The plan type based on which we need to find out the CopyText.</param>
        /// <returns>Returns the CopyText.</returns>
        public static string RetreivePlanCopyText(this PlansDTO plansDTO, PlanType planType)
        {
            // Returns null when the DTO, its Plans, or a plan of the given type is missing; with
            // several matches the first one wins.
            return plansDTO?.Plans?.FirstOrDefault(plan => plan.Type == planType)?.PlanCopyText;
        }

        /// <summary>
        /// Sort The Line Overview Dictionary by the FRP Sorting Order value
        /// </summary>
        /// <param name="dictionary">The Line Overview Dictionary Space Boxes</param>
        /// <returns>Returns the Sorted Dictionary.</returns>
        public static Dictionary<BaseViewModel, List<LineOverviewViewModel>> SortLineOverviewDictionary(this Dictionary<BaseViewModel, List<LineOverviewViewModel>> dictionary)
        {
            // The new Dictionary is filled in ascending FRPSortOrder, and enumeration follows that
            // order only while nothing is removed from it. Ties keep their original order because
            // OrderBy is stable.
            return dictionary.ToList()
                    .OrderBy(vm => vm.Key.FRPSortOrder).ToDictionary(k => k.Key, v => v.Value);
        }

        /// <summary>
        /// Sort The Line Overview Dictionary by the FRP Sorting Order value
        /// </summary>
        /// <param name="dictionary">The Line Overview Dictionary Space Boxes</param>
        /// <returns>Returns the Sorted Dictionary.</returns>
        public static Dictionary<ExpandableViewModel, BillingDataDetailsViewModel> SortLineOverviewDictionary(this Dictionary<ExpandableViewModel, BillingDataDetailsViewModel> dictionary)
        {
            // This overload has the same ordering as the one above, for expandable keys; a null
            // dictionary throws here.
            return dictionary.ToList()
                                .OrderBy(vm => vm.Key.FRPSortOrder).ToDictionary(k => k.Key, v => v.Value);
        }
    }
}
