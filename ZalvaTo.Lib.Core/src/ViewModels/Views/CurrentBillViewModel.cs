/*
 * Prepares the current bill header from an activity summary. The statement total is shown as a
 * plain amount next to a separate dollar sign, and a dollar-formatted version is kept for
 * accessibility. A bill cycle progress child is built from the same summary. Whether the progress
 * amount shows is taken from isCurrentBillStatement, which defaults to false.
 */
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class CurrentBillViewModel : BaseViewModel
    {
        #region Lifecycle
        public CurrentBillViewModel(ActivitySummaryDTO summary, bool isCurrentBillStatement = false)
        {
            BillCycleProgressViewModel = new BillCycleProgressViewModel(summary);
            HasShowProgressAmount = isCurrentBillStatement;
            DollarSignText = LocalizedStrings.DollarSign;

            // With a null summary the whole chain short-circuits, so both amounts are null and the
            // accessibility label below ends with a comma and a space followed by nothing.
            TotalBalanceAmount = summary?.StatementTotal.ToAmountWithoutSymbolString();
            TotalBalanceAmountAccessibilityText =
                summary?.StatementTotal.ToAmountWithDollarSignString();

            TotalSoFarText = LocalizedStrings.BillStatement_MobileTotalSoFar;
            TotalSoFarAccessibilityLabel = $"{TotalSoFarText}, {TotalBalanceAmountAccessibilityText}";
        }
        #endregion

        #region Properties

        public BillCycleProgressViewModel BillCycleProgressViewModel { get; set; }

        public bool HasShowProgressAmount { get; set; }

        public string DollarSignText { get; set; }

        public string TotalBalanceAmount { get; set; }

        public string TotalBalanceAmountAccessibilityText { get; set; }

        public string TotalSoFarText { get; set; }

        public string TotalSoFarAccessibilityLabel { get; set; }

        #endregion
    }
}
