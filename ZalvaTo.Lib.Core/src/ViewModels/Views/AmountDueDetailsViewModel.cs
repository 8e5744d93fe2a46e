/*
 * Builds the amount-due panel of a bill statement: a title, a dollar amount, text colours, a
 * description and one action button. The constructor derives all of these from the statement
 * status and the autopay payment method. An overdue statement with an expired autopay method gets
 * an expired-method description and a button that passes the stored method to OnEditPayment. Every
 * other case gets the status-based text from DetermineDescription and a button that invokes
 * OnMakePayment. Colours are red only for overdue statements. The description is hidden when
 * isHGPenabled is set on an overdue statement.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ReactiveUI;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class AmountDueDetailsViewModel : BaseViewModel
	{
        private PaymentMethodDTO AutoPaymentMethod;

		/// <summary>
		/// billStatement and autoPaymentMethod must both be non-null, because the status and the
		/// Expired flag are read from them without checks.
		/// </summary>
		public AmountDueDetailsViewModel(
			CompositeDisposable parentDisposables,
            BillStatement billStatement,
			PaymentMethodDTO autoPaymentMethod,
            bool isHGPenabled
        )
		{
			InheritedParentDisposables = parentDisposables;
			Title = billStatement.StatementStatus == StatementStatusType.Overdue ? LocalizedStrings.BillStatement_PastDueTitle : LocalizedStrings.BillStatement_AmountDueTitle;
			TitleTextColor = DetermineLabelTextColor(billStatement.StatementStatus);
			DueAmount = billStatement.AmountDue.ToAmountWithDollarSignString();
			DueAmountTextColor = DetermineLabelTextColor(billStatement.StatementStatus);
			Description = DetermineDescription(billStatement, autoPaymentMethod);
            AutoPaymentMethod = autoPaymentMethod;

            // CanMakePayment is set only for overdue statements; otherwise it keeps its default of
            // false.
            if (billStatement.StatementStatus == StatementStatusType.Overdue)
            {
                CanMakePayment = true;
            }

            // Both conditions are needed. An expired method on a statement that is not overdue
            // takes the normal make-payment path.
            if (autoPaymentMethod.Expired && billStatement.StatementStatus == StatementStatusType.Overdue)
            {
                var maskedAccountNumber = BillStatementUtil.DeterminePaymentAccountNumber(billStatement, autoPaymentMethod);
                Description = string.Format(LocalizedStrings.BillStatement_PastDueAutoPayExpiredDescription_Format, maskedAccountNumber);
                MakePaymentCommand = ReactiveCommand.Create(EditPayment);
                ButtonText = LocalizedStrings.AutoPay_EditPaymentMethod;
            }
            else
            {
				Description = DetermineDescription(billStatement, autoPaymentMethod);
                MakePaymentCommand = ReactiveCommand.Create(MakePayment);
                ButtonText = LocalizedStrings.BillStatement_MakePayment;
            }

            // For a title T and a due amount A, the label reads "T: A".
            BalanceAccessibilityDescription = $"{Title}: {DueAmount}";

            // The description is hidden only when the flag is set and the statement is overdue;
            // every other combination shows it.
            ShouldShowDescription = !(isHGPenabled && billStatement.StatementStatus == StatementStatusType.Overdue);
		}

		public Action OnMakePayment { get; set; }
        public Action<PaymentMethodDTO> OnEditPayment { get; set; }

        public bool CanMakePayment { get; set; }
        public bool ShouldShowDescription { get; set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> MakePaymentCommand { get; set; }
        public string BalanceAccessibilityDescription { get; set; }
        public string ButtonText { get; set; }
        public string Description { get; set; }
		public string DueAmount { get; set; }
		public string Title { get; set; }
		public TextColorType DueAmountTextColor { get; set; }
		public TextColorType TitleTextColor { get; set; }

		/// <summary>
		/// Overdue is the only status drawn in red. The listed statuses and any unlisted value fall
		/// through to black.
		/// </summary>
		private TextColorType DetermineLabelTextColor(StatementStatusType statementStatusType)
		{
			switch (statementStatusType)
			{
				case StatementStatusType.Opened:
				case StatementStatusType.Paid:
				case StatementStatusType.Pending:
				case StatementStatusType.Credit:
				case StatementStatusType.Scheduled:
					return TextColorType.Black;
				
				case StatementStatusType.Overdue:
					return TextColorType.Red;
				
				default:
					return TextColorType.Black;
			}
		}

		private string DetermineDescription(BillStatement billStatement, PaymentMethodDTO autoPaymentMethod)
        {
            var maskedAccountNumber = BillStatementUtil.DeterminePaymentAccountNumber(billStatement, autoPaymentMethod);
            // The date comes from the first payment on the statement, converted to Eastern time.
            // It is empty when there are no payments or the first payment's Date is null.
            var paymentDate = GetPaymentDateFromPaymentInfoObject(billStatement)?.Date != null 
                ? GetPaymentDateFromPaymentInfoObject(billStatement).Date.ToEasternDateTime().ToFullDateString() 
                : string.Empty;

            switch (billStatement.StatementStatus)
            {
                case StatementStatusType.Paid:
                    return DeterminePaidStatementDescriptionText(billStatement, paymentDate);
                case StatementStatusType.Overdue:
                    return string.Format(LocalizedStrings.BillStatement_PastDueDescription_Format, billStatement.DebitDate.ToEasternDateTime().ToFullMonthAndDayString(), maskedAccountNumber);
                default:
					// Opened, Pending, Credit, Scheduled and any other status share the scheduled
					// text, which shows the masked account and the full debit date.
					return string.Format(LocalizedStrings.BillStatement_AmountDueDescription_Scheduled_Format, maskedAccountNumber, billStatement.DebitDate.ToEasternDateTime().ToFullDateString());
            }
        }

		private string DeterminePaidStatementDescriptionText(BillStatement billStatement, string paymentDate)
		{
            // The != true test also covers a null statement or payment list: either counts as no
            // autopay and gives the paid-in-full text. When an autopay payment exists, the date
            // shown is still the first payment's date, whatever channel that payment used.
            if (billStatement?.Payments?.Any(payment => payment.PaymentChannel == PaymentChannel.AUTOPAY) != true)
            {
                return LocalizedStrings.BillStatement_OTMP_PaidInFull;
            }

			return string.Format(LocalizedStrings.BillStatement_AmountDueDescription_Paid_Format, paymentDate);
		}

		private void MakePayment()
		{
			AnalyticsManager?.Track(AnalyticsEvents.PastDuePayment.MakePaymentAction);
			OnMakePayment?.Invoke();
            AnalyticsManager?.Track(AnalyticsFeatures.OTMP.OneTimePaymentFeature);
		}

        private void EditPayment()
        {
            var analyticsAction = new System.Collections.Generic.Dictionary<string, object>()
                {{AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsValues.OTMPMethodErrors.PastDueStatement}};
            
            AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.BillingManageAutoPay.EditPayMethodAction, analyticsAction);
			// Passes the method stored by the constructor, the same one whose expiry selected this
			// command.
			OnEditPayment?.Invoke(AutoPaymentMethod);
		}

        private static PaymentInfoObject GetPaymentDateFromPaymentInfoObject(BillStatement billStatement)
		{
			// A null statement or Payments list makes the lifted comparison false, so the negation
			// returns null, as an empty list does. Otherwise the first payment is returned.
			if (!(billStatement?.Payments?.Count > 0))
			{
				return null;
			}

			return billStatement?.Payments?[0];
		}
	}
}
