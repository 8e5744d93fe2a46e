/*
 * Prepares the header texts for either a bill statement or a plan upgrade, sharing one set of
 * display properties filled by whichever constructor runs. The bill constructor fills the amount,
 * the billing cycle range and a status line whose text and color depend on the statement status.
 * The plan-upgrade constructor reuses CycleRangeText for the formatted line number and
 * StatementTotalText for the line name, and leaves the status empty in black. Dates are converted
 * to Eastern time before formatting.
 */
using System.Linq;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class StatementDetailsViewModel : BaseViewModel {
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;

        public StatementDetailsViewModel(BillStatement billStatement) {
            _phoneNumberFormatProvider = DependencyContainer.Get<IPhoneNumberFormatProvider>();

            IsPlanUpgradeDetails = false;
            AccountNumberText = $"{LocalizedStrings.Billing_HeadingSectionAccountNumber} {billStatement?.MobileAccountNumber}";
            AmountText = billStatement?.Balance.ToDecimalPointsWithoutRoundingwithDollarSign();
            // Start and end dates are both converted to Eastern time before being formatted as a
            // short month range.
            CycleRangeText = billStatement?.BillCycleStartDate.ToEasternDateTime().ToShortMonthRange(billStatement.BillCycleEndDate.ToEasternDateTime());
            PlanUpgradeDate = string.Empty;
            SecurityCodeText = $"{LocalizedStrings.Billing_AccountSecurityCode} {billStatement?.AccountSecurityCode}";
            StatementTotalText = LocalizedStrings.BillStatement_StatementDetails;

            (StatusText, StatusTextColor) = DetermineStatusTextAndColor(billStatement);
        }


        public StatementDetailsViewModel(PlanUpgradeResponse planUpgradeResponse) {
            _phoneNumberFormatProvider = DependencyContainer.Get<IPhoneNumberFormatProvider>();

            IsPlanUpgradeDetails = true;
            AccountNumberText = $"{LocalizedStrings.Billing_HeadingSectionAccountNumber} {planUpgradeResponse?.MobileAccountNumber}";
            AmountText = string.Empty;
            // In plan-upgrade mode this property carries the formatted phone line rather than a
            // date range; IsPlanUpgradeDetails distinguishes the two meanings.
            CycleRangeText = _phoneNumberFormatProvider.Format(planUpgradeResponse?.LineNumber, false);
            PlanUpgradeDate = planUpgradeResponse?.PaymentDate.ToEasternDateTime().ToFullDateString();
            SecurityCodeText = $"{LocalizedStrings.Billing_AccountSecurityCode} {planUpgradeResponse?.AccountSecurityCode}";
            StatementTotalText = planUpgradeResponse?.LineName;

            StatusText = string.Empty;
            StatusTextColor = TextColorType.Black;
        }

        public bool IsPlanUpgradeDetails { get; private set; }
        public string AccountNumberText { get; private set; }
        public string AmountText { get; private set; }
        public string CycleRangeText { get; private set; }
        public string PlanUpgradeDate { get; private set; }
        public string SecurityCodeText { get; private set; }
        public string StatementTotalText { get; private set; }
        public string StatusText { get; private set; }
        public TextColorType StatusTextColor { get; private set; }

        /// <summary>
        /// Returns the first payment, or null when the statement or its payment list is missing or
        /// empty; a null Count makes the comparison false, so the negation takes the null branch.
        /// </summary>
        private static PaymentInfoObject GetPaymentDateFromPaymentInfoObject(BillStatement billStatement) {
            if (!(billStatement?.Payments?.Count > 0)) {
                return null;
            }

            return billStatement?.Payments.ElementAt(0);
        }

        private (string, TextColorType) DetermineStatusTextAndColor(BillStatement billStatement) {
            // Paid shows the first payment's date in green, or the paid text with an empty date
            // when there are no payments; Overdue shows past due in red; any other status shows
            // the autopay text with the debit date in black.
            if (billStatement.StatementStatus == StatementStatusType.Paid) {
                var paymentDate = GetPaymentDateFromPaymentInfoObject(billStatement) != null ? GetPaymentDateFromPaymentInfoObject(billStatement).Date.ToEasternDateTime().ToShortMonthAndDayString() : string.Empty;
                return (string.Format(LocalizedStrings.BillStatement_Paid, paymentDate), TextColorType.Green);
            }

            if (billStatement.StatementStatus == StatementStatusType.Overdue) {
                return (LocalizedStrings.BillStatement_PastDue, TextColorType.Red);
            }

            return (string.Format(LocalizedStrings.BillStatement_AutoPay, billStatement?.DebitDate.ToEasternDateTime().ToShortMonthAndDayString()), TextColorType.Black);
        }
    }
}
