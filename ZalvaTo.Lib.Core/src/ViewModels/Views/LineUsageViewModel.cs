/*
 * Holds the texts for one past billing-cycle row: statement date, plan name and total data. It
 * also holds an accessibility label combining the three, and all of these are computed once in the
 * constructor.
 */
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class LineUsageViewModel : BaseViewModel
    {
        public LineUsageViewModel(Usage usage, string planName)
        {
            // A null usage leaves the date null. Otherwise the cycle end date is converted to
            // Eastern time and printed as a full date.
            StatementDate = usage != null ? usage.CycleEndDate.ToEasternDateTime().ToFullDateString() : null;
            PlanName = planName;
            // A missing usage or line usage counts as 0.
            TotalData = LineUsageUtil.PrettyPrintUsage(usage?.LineUsage?.TotalGigabytesUsed ?? 0);
            // Built from the values already computed, so setting those properties later does not
            // update the label.
            AccessibilityLabel = string.Format(LocalizedStrings.Accessibility_PastDataUsageFormat, StatementDate, PlanName, TotalData); 
        }

        public string StatementDate
        {
            get;
            set;
        }

        public string PlanName
        {
            get;
            set;
        }

        public string TotalData
        {
            get;
            set;
        }

        public string AccessibilityLabel
        {
            get;
            set;
        }

        public bool HasTopSpacingView
        {
            get;
            internal set;
        }

        public bool HasBottomSpacingView
        {
            get;
            internal set;
        }
    }
}
