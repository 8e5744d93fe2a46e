/*
 * Builds the display state for one row in a list of past bill statements: the title, the balance
 * formatted with a dollar sign, the description, and a date line whose wording and colours depend
 * on the statement status. The status is also turned once into an analytics value, which
 * StatementSelected later pairs with the title. Both status mappings split the same way: Paid,
 * Overdue, and everything else. A null overview is tolerated through null-conditional access and
 * yields null texts. Selection tracks analytics first and then hands the original overview to
 * OnElementSelected.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class StatementsCellViewModel : BaseViewModel
	{
		/// <summary>
		/// Fixed at construction from the status, so a later change to PrimaryText alters only the
		/// title half of the tracked value.
		/// </summary>
		private readonly string _analyticsStatusVariableValue;
		/// <summary>
		/// Kept so the selection callback receives the same model the row was built from.
		/// </summary>
		private readonly HistoricBillStatementOverview _historicBillStatementOverview;


		public StatementsCellViewModel(HistoricBillStatementOverview historicBillStatementOverview, StatementStatusType statementStatus, bool isFirstElement = true, bool isLastElement = true)
		{
			_historicBillStatementOverview = historicBillStatementOverview;

			_analyticsStatusVariableValue = DetermineStatementStatusTypeAnalyticsValue(statementStatus);
			PrimaryText = historicBillStatementOverview?.Title;
			// The null-conditional cuts off the whole chain, so a null overview gives a null
			// AmountText instead of formatting a default balance.
			AmountText = historicBillStatementOverview?.Balance.ToAmountWithDollarSignString(false);
			DescriptionText = historicBillStatementOverview?.Description;
			(AmountTextColor, DateTextColor, DateText) = DetermineDateText(historicBillStatementOverview, statementStatus);
			IsFirstElement = isFirstElement;
			IsLastElement = isLastElement;

			ForwardChevronImageName = "ki_chevron_right";
			// A null part interpolates as empty, so with a null overview the label is just commas
			// followed by the date text.
			AccessibilityLabelPrimary = $"{PrimaryText}, {AmountText}, {DescriptionText}, {DateText}";
		}

		/// <summary>
		/// Assigned by the owner after construction. If it is left null, a tap only records
		/// analytics.
		/// </summary>
		public Action<HistoricBillStatementOverview> OnElementSelected { get; set;}

		public bool IsFirstElement { get; set; }
		public bool IsLastElement { get; set; }

		public string AccessibilityLabelPrimary { get; set; }
		public string AmountText { get; set; }
		public string DateText { get; set; }
		public string DescriptionText { get; set; }
		public string ForwardChevronImageName { get; set; }
		public string PrimaryText { get; set; }

		public TextColorType AmountTextColor { get; set; }
		public TextColorType DateTextColor { get; set; }

		/// <summary>
		/// For a Paid statement titled "March", the tracked value is the Paid analytics constant,
		/// then " - ", then "March". After tracking, the stored overview is passed to the callback.
		/// </summary>
		public void StatementSelected()
		{
			Dictionary<string, object> analyticsVariables = new Dictionary<string, object>
			{
				{ AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStrValue, $"{_analyticsStatusVariableValue} - {PrimaryText}" },
			};
			AnalyticsManager.Track(AnalyticsConstantsFile.AnalyticsEvents.HistoricalStatementsList.SelectStatementAction, analyticsVariables);
			OnElementSelected?.Invoke(_historicBillStatementOverview);
		}

		/// <summary>
		/// The status picks a colour pair and a localized format string. The statement date,
		/// shortened by ToShortMonthAndDayString, is inserted into that format. A null overview
		/// passes a null argument, which string.Format renders as empty.
		/// </summary>
		private (TextColorType AmountTextColor, TextColorType DateTextColor, string DateText) DetermineDateText(HistoricBillStatementOverview historicBillStatementOverview, StatementStatusType statementStatus)
		{
			if (statementStatus == StatementStatusType.Paid)
			{
				return (
					AmountTextColor: TextColorType.Black,
					DateTextColor: TextColorType.Green,
					DateText: string.Format(LocalizedStrings.BillStatement_Paid, historicBillStatementOverview?.Date.ToShortMonthAndDayString()));
			}

			// Only Overdue colours the amount red; Paid and the fallback both keep it black.
			if (statementStatus == StatementStatusType.Overdue)
			{
				return (
					AmountTextColor: TextColorType.Red,
					DateTextColor: TextColorType.Red,
					DateText: string.Format(LocalizedStrings.BillStatement_HistoricalPastDue, historicBillStatementOverview?.Date.ToShortMonthAndDayString()));
			}

			// Any status other than Paid and Overdue lands here and uses the autopay date format
			// in black.
			return (
				AmountTextColor: TextColorType.Black,
				DateTextColor: TextColorType.Black,
				DateText: string.Format(LocalizedStrings.BillStatement_AutoPayDateFormat, historicBillStatementOverview?.Date.ToShortMonthAndDayString()));
		}

		/// <summary>
		/// Mirrors the branches of DetermineDateText, so a new status must be handled in both to
		/// keep the display and the analytics in step.
		/// </summary>
		private string DetermineStatementStatusTypeAnalyticsValue(StatementStatusType statementStatus)
		{
			if (statementStatus == StatementStatusType.Paid)
			{
				return AnalyticsConstantsFile.AnalyticsValues.HistoricalStatementsList.Paid;
			}
			else if (statementStatus == StatementStatusType.Overdue)
			{
				return AnalyticsConstantsFile.AnalyticsValues.HistoricalStatementsList.PastDue;
			}
			else
			{
				return AnalyticsConstantsFile.AnalyticsValues.HistoricalStatementsList.Scheduled;
			}
		}
	}
}
