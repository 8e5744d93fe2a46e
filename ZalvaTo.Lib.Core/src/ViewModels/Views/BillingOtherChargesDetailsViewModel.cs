/*
 * Turns one line's monthly charges into row view models and offers a command that opens that
 * line's calls-and-texts logs. The constructor hands the same two callbacks and tracking data to
 * every row, so a row and this section reach the caller through one shared path. The record log
 * information is kept both for HasRecordLogs and for the command, which uses it to choose the tab
 * the logs open on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    /// <summary>
    /// Lists a line's other monthly charges in SortOrder order and opens that line's call and text
    /// logs.
    /// </summary>
    public class BillingOtherChargesDetailsViewModel : BaseViewModel
    {
        private readonly RecordLogLineInformation _recordLogLineInformation;
        /// <summary>
        /// The same dictionary is handed to every row and to the calls-and-texts event, and it may
        /// be null.
        /// </summary>
        private Dictionary<string, object> _dynamicTrackingData;

        /// <summary>
        /// Charges with equal SortOrder keep their input order, because OrderBy is a stable sort.
        /// </summary>
        public BillingOtherChargesDetailsViewModel(IList<MonthlyCharge> monthlyCharges, RecordLogLineInformation recordLogLineInformation,
        Action<RecordLogLineInformation, RecordLogActivityType, RecordLogPlanType> onShowRecordLogs, IScrollHandler scrollHandler,
        Action<RecordLogLineInformation, MonthlyCharge> onShowCharges, Dictionary<string, object> dynamicTrackingVariables = null)
        {
            _recordLogLineInformation = recordLogLineInformation;
            _dynamicTrackingData = dynamicTrackingVariables;
            // A null charge list becomes an empty list so views can bind to it without a null
            // check.
            MonthlyChargesViewModels = monthlyCharges?.OrderBy(arg => arg.SortOrder)
                                            .Select(charge => new MonthlyChargeViewModel(charge, recordLogLineInformation, dynamicTrackingVariables)
                                            {
                                                OnShowRecordLogs = onShowRecordLogs,
                                                OnShowCharges = onShowCharges
                                            })
                                            .ToList();
            if (MonthlyChargesViewModels == null)
            {
                MonthlyChargesViewModels = new List<MonthlyChargeViewModel>();
            }

            // Set after the rows are built, and the rows received these same delegates through
            // their initializers, so both paths end in the caller's handlers.
            OnShowRecordLogs = onShowRecordLogs;
            OnShowCharges = onShowCharges;
            ScrollHandler = scrollHandler;
        }

        public IList<MonthlyChargeViewModel> MonthlyChargesViewModels
        {
            get;
            private set;
        }

        public string RecordLogText
        {
            get
            {
                return LocalizedStrings.BillStatement_CallsAndTexts;
            }
        }

        public bool HasRecordLogs
        {
            get
            {
                // Logs exist when either calls or messages are above zero; missing line
                // information or totals count as none.
                return (_recordLogLineInformation?.UsageTotals?.CallsTotal > 0) || (_recordLogLineInformation?.UsageTotals?.MessagesTotal > 0);
            }
        }

        /// <summary>
        /// Only the constructor assigns this, so it cannot be swapped after the rows are wired.
        /// </summary>
        public Action<RecordLogLineInformation, RecordLogActivityType, RecordLogPlanType> OnShowRecordLogs { get; private set; }

        public Action<RecordLogLineInformation, MonthlyCharge> OnShowCharges { get; private set; }

        /// <summary>
        /// A new command is built on each read of this property.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ShowRecordLogs
        {
            get
            {
                return ReactiveCommand.Create(() =>
                {
                    // With no analytics manager the event is skipped, but the logs still open.
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingViewCallsAndTextsAction, _dynamicTrackingData);
                    // Opens on calls if any exist, otherwise on messages.
                    OnShowRecordLogs?.Invoke(_recordLogLineInformation, _recordLogLineInformation?.UsageTotals?.CallsTotal > 0 ? RecordLogActivityType.Voice : RecordLogActivityType.Text, RecordLogPlanType.All);
                });
            }
        }
    }
}
