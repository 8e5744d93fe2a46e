/*
 * Derives progress, dates and the days-left text for a billing cycle from an activity summary.
 * Every value is computed on read from the summary and from a "today" date captured once from the
 * date provider. A null summary gives progress 0, empty strings and a cycle that counts as
 * completed. Dates are converted to Eastern time before formatting. Short numeric forms are used
 * for visible labels, and full month names for the accessibility text.
 */
using System;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class BillCycleProgressViewModel : BaseViewModel
    {
        private ActivitySummaryDTO _summary;
        /// <summary>
        /// Read once when the view model is created, so progress and completion do not move forward
        /// for the life of the instance.
        /// </summary>
        private readonly DateTime _today = DependencyContainer.Get<IDateProvider>().Today;

        public BillCycleProgressViewModel(ActivitySummaryDTO summary)
        {
            _summary = summary;
            LeftTriangleArrow = "label_arrow_left";
            RightTriangleArrow = "label_arrow_right";
            MiddleTriangleArrow = "label_arrow_middle";
        }

        /// <summary>
        /// A missing summary counts as a completed cycle.
        /// </summary>
        public bool IsCompletedBillCycle => _summary == null || DateUtil.IsCompletedBillCycle(_summary.ServicePeriodThru, _today);

        public float BillCycleProgress
        {
            get
            {
                if (_summary != null)
                {
                    return DateUtil.CalculateBillCycleProgress(_summary.ServicePeriodFrom, _summary.ServicePeriodThru, _today);
                }

                return 0;
            }
        }

        public string DaysLeftText
        {
            get
            {
                if (_summary != null)
                {
                    return DetermineDaysLeft(_summary);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// For example, with start "3/1" and end "3/31" the result is the billing-cycle label
        /// followed by "3/1 - 3/31".
        /// </summary>
        public string BillCycleText => $"{LocalizedStrings.BillStatement_BillingCycle} {BillCycleDateFormat}";

        public string BillCycleStartDate
        {
            get
            {
                if (_summary != null)
                {
                    return _summary.ServicePeriodFrom.ToEasternDateTime().ToShortMonthAndDayNumericString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Full month-and-day form, used only to build the accessibility text.
        /// </summary>
        private string StartBillingCycle
        {
            get
            {
                if (_summary != null)
                {
                    return _summary.ServicePeriodFrom.ToEasternDateTime().ToFullMonthAndDayString();
                }
                return string.Empty;
            }
        }

        public string BillCycleEndDate
        {
            get
            {
                if (_summary != null)
                {
                    return _summary.ServicePeriodThru.ToEasternDateTime().ToShortMonthAndDayNumericString();
                }

                return string.Empty;
            }
        }

        private string EndBillingCycle
        {
            get
            {
                if (_summary != null)
                {
                    return _summary.ServicePeriodThru.ToEasternDateTime().ToFullMonthAndDayString();
                }
                return string.Empty;
            }
        }

        public string BillCycleDateFormat => $"{BillCycleStartDate} - {BillCycleEndDate}";

        /// <summary>
        /// The format string receives four values in order: the cycle label, the full start date,
        /// the full end date, and the days-left text.
        /// </summary>
        public string BillCycleAccessibilityText => string.Format(LocalizedStrings.BillStatement_BillingProgress_Accessibility, LocalizedStrings.BillStatement_BillingCycle, StartBillingCycle, EndBillingCycle, DaysLeftText);

        public string LeftTriangleArrow { get; set; }

        public string RightTriangleArrow { get; set; }

        public string MiddleTriangleArrow { get; set; }

        /// <summary>
        /// The singular string is used only when DaysRemaining equals 1. Any other value, including
        /// 0, uses the plural string; for example 5 gives the plural form filled with 5.
        /// </summary>
        private string DetermineDaysLeft(ActivitySummaryDTO summary)
        {
            if (summary?.DaysRemaining == 1)
            {
                return string.Format(LocalizedStrings.BillStatement_RemainingDayLeft, summary?.DaysRemaining);
            }

            return string.Format(LocalizedStrings.BillStatement_RemainingDaysLeft, summary?.DaysRemaining);
        }
    }
}
