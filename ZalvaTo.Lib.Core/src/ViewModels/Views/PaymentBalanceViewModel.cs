/*
 * Formats a balance line. The constructor sets the border flags, picks the description and fees
 * labels from the option flags, formats the amount, and joins the three texts into an
 * accessibility string.
 */
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PaymentBalanceViewModel : BaseViewModel
    {
        public PaymentBalanceViewModel(decimal amount, bool isFinalizedAmount = true, bool shouldShowAdditionalFees = false, bool hasIndentedBorder = true, bool hasAllInTaxes = true, bool hideAllBorders = false, bool isHistoricalBillStatement = false)
        {
            HasAdditionalFees = shouldShowAdditionalFees;
            // The hasIndentedBorder argument controls HasBottomBorder.
            HasBottomBorder = hasIndentedBorder;
            HideAllBorders = hideAllBorders;

            DescriptionText = DetermineDescriptionText(isFinalizedAmount, isHistoricalBillStatement);
            AdditionalFeesText = DetermineAdditionalFeesText(shouldShowAdditionalFees, hasAllInTaxes);
            AmountText = amount.ToAmountWithDollarSignString(false);
            // A null fees text interpolates as empty, so without fees the label is the description
            // and amount followed by a trailing space.
            AccessibilityText = $"{DescriptionText} {AmountText} {AdditionalFeesText}";
        }

        public bool HasAdditionalFees { get; set; }

        public bool HasBottomBorder { get; set; }

        public bool HideAllBorders { get; set; }

        public string AccessibilityText { get; set; }

        public string AdditionalFeesText { get; set; }

        public string AmountText { get; set; }

        public string DescriptionText { get; set; }

        private string DetermineAdditionalFeesText(bool shouldShowAdditionalFees, bool hasAllInTaxes)
        {
            // There is no fees label unless fees are shown. When they are shown, a false
            // hasAllInTaxes selects the deprecated wording.
            if (!shouldShowAdditionalFees)
            {
                return null;
            }

            if (!hasAllInTaxes)
            {
                return LocalizedStrings.BillStatement_TotalBalancePlusFees_deprecated;
            }

            return LocalizedStrings.BillStatement_TotalBalancePlusFees;
        }

        private string DetermineDescriptionText(bool isFinalizedAmount, bool isHistoricalBillStatement)
        {
            // A historical statement overrides the finalized flag; otherwise an unfinalized amount
            // reads as a total so far, and a finalized one as the total.
            if (isHistoricalBillStatement)
            {
                return LocalizedStrings.BillStatement_StatementBalance;
            }

            if (!isFinalizedAmount)
            {
                return LocalizedStrings.BillStatement_TotalSoFar;
            }

            return LocalizedStrings.BillStatement_Total;
        }
    }
}
