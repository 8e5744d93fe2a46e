/*
 * Header for the list of international charges on one account line. It chooses between
 * long-distance (ILD) and roaming figures by the charge's type. Counts and texts are read from the
 * line's service usage totals on every property access, so they follow whatever the supplied line
 * information holds. The show commands pass the line information, the activity type and the
 * matching record-log plan type to OnShowRecordLogs and track a billing analytics event. Any other
 * charge type only writes a trace.
 */
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Reactive;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ChargesListHeaderViewModel : BaseViewModel
    {
        /// <summary>
        /// Class name, used as the logging tag.
        /// </summary>
        private readonly string TAG = typeof(ChargesListHeaderViewModel).Name;
        private readonly RecordLogLineInformation _recordLogLineInformation;
        private readonly MonthlyCharge _monthlyCharge;
        private readonly DateTime _cycleStart;
        private readonly DateTime _cycleEnd;

        /// <summary>
        /// lineInformation must not be null, because its cycle dates are read right away.
        /// </summary>
        public ChargesListHeaderViewModel(RecordLogLineInformation lineInformation, MonthlyCharge monthlyCharge, Action<RecordLogLineInformation, RecordLogActivityType, RecordLogPlanType> onShowRecordLogs)
        {
            _recordLogLineInformation = lineInformation;
            _monthlyCharge = monthlyCharge;
            OnShowRecordLogs = onShowRecordLogs;
            _cycleStart = lineInformation.CycleStartDate;
            _cycleEnd = lineInformation.CycleEndDate;
            // Billing cycle caption built from the cycle start and end dates.
            BillingCycleText = _cycleStart.ToFullMonthRange(_cycleEnd, false);
            RecordLogSeparatorText = LocalizedStrings.BillStatement_RecordLogSeparator;
        }


        public Action<RecordLogLineInformation, RecordLogActivityType, RecordLogPlanType> OnShowRecordLogs { get; set; }


        // Wir/Wireless
        public bool HasCalls => GetCallsCount() > 0;
        /// <summary>
        /// A separator follows the calls entry only when a messages or data entry comes after it.
        /// For example, roaming with 2 calls, 0 texts and 1.5 data gives true here and false for
        /// the messages separator.
        /// </summary>
        public bool HasCallsSeparator => HasCalls && (HasMessages || HasData);
        public bool HasMessages => GetMessagesCount() > 0;
        /// <summary>
        /// Messages can only be followed by data, so this needs both.
        /// </summary>
        public bool HasMessagesSeparator => HasMessages && HasData;
        public bool HasData => GetDataCount() > 0;

        public string BillingCycleText { get; set; }
        public string RecordLogSeparatorText { get; set; }
#region Charge Header Properties
        /// <summary>
        /// Empty for charge types other than ILD and ROAMING.
        /// </summary>
        public string Title => GetTitle();
        public string CallsText => GetCallsText();
        public string MessagesText => GetMessagesText();
        /// <summary>
        /// The data total is a double, so fractional amounts reach the format.
        /// </summary>
        public string DataText => string.Format(LocalizedStrings.BillStatement_DataFormat, GetDataCount());

        private string GetTitle()
        {
            var returnValue = string.Empty;

            switch (_monthlyCharge?.ChargeType)
            {
                case ChargeType.ILD:
                    returnValue = LocalizedStrings.ChargesList_InternationalLongDistanceTitle;
                    break;
                case ChargeType.ROAMING:
                    returnValue = LocalizedStrings.ChargesList_InternationalRoamingTitle;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// ILD and ROAMING each read calls from their own totals. Missing totals, or any other
        /// type, give 0.
        /// </summary>
        private int GetCallsCount()
        {
            switch (_monthlyCharge?.ChargeType)
            {
                case ChargeType.ILD:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalLongDistance?.CallsTotal ?? 0;

                case ChargeType.ROAMING:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalRoaming?.CallsTotal ?? 0;
            }

            return 0;
        }

        private string GetCallsText()
        {
            var count = GetCallsCount();
            // The singular format is used only for exactly one; zero uses the plural format.
            var format = count == 1 ? LocalizedStrings.BillStatement_CallFormat : LocalizedStrings.BillStatement_CallsFormat;
            return string.Format(format, count);
        }

        private int GetMessagesCount()
        {
            // ILD has no message count, so only roaming reads a total.
            switch (_monthlyCharge?.ChargeType)
            {
                case ChargeType.ILD:
                    return 0;
                case ChargeType.ROAMING:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalRoaming?.MessagesTotal ?? 0;
            }

            return 0;
        }

        private string GetMessagesText()
        {
            var count = GetMessagesCount();
            var format = count == 1 ? LocalizedStrings.BillStatement_TextFormat : LocalizedStrings.BillStatement_TextsFormat;
            return string.Format(format, count);
        }

        /// <summary>
        /// Returns a double so fractional data totals are kept. ILD and other types give 0.
        /// </summary>
        private double GetDataCount()
        {
            switch (_monthlyCharge?.ChargeType)
            {
                case ChargeType.ILD:
                    return 0;
                case ChargeType.ROAMING:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalRoaming?.DataTotal ?? 0;
            }

            return 0;
        }
#endregion

#region Record Logs

        /// <summary>
        /// Each read of these properties builds a new command, so a view gets a new instance every
        /// time it reads one.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ShowCallRecordLogs => ReactiveCommand.Create(() => ShowRecordLogs(RecordLogActivityType.Voice));
        public ReactiveCommand<Unit, Unit> ShowTextRecordLogs => ReactiveCommand.Create(() => ShowRecordLogs(RecordLogActivityType.Text));
        public ReactiveCommand<Unit, Unit> ShowDataRecordLogs => ReactiveCommand.Create(() => ShowRecordLogs(RecordLogActivityType.Data));

        /// <summary>
        /// The callback runs before tracking. ILD tracks the same view-calls value for every
        /// activity type; roaming tracks a value per activity type.
        /// </summary>
        private void ShowRecordLogs(RecordLogActivityType activityType)
        {
            switch (_monthlyCharge?.ChargeType)
            {
                case ChargeType.ILD:
                    OnShowRecordLogs?.Invoke(_recordLogLineInformation, activityType, RecordLogPlanType.InternationalLongDistance);
                    var cpsbsAnalytics = new Dictionary<string, object>
                    {
                        { AnalyticsConstants.Variables.Billing.ElementName, AnalyticsConstants.Values.Billing.Statements.ViewILDCalls }
                    };
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingViewILDAction, cpsbsAnalytics);
                    break;
                case ChargeType.ROAMING:
                    OnShowRecordLogs?.Invoke(_recordLogLineInformation, activityType, RecordLogPlanType.InternationalRoaming);
                    TrackShowRoamingRecordLogs(activityType);
                    break;
                default:
                    // Other charge types neither call the callback nor track anything; they only
                    // write a trace.
                    Logger.Trace(TAG, $"unexpected monthly charge type bound to the show record logs: {_monthlyCharge?.ChargeType}");
                    break;
            }
        }

        private void TrackShowRoamingRecordLogs(RecordLogActivityType recordLogActivityType)
        {
            // Data and Text map to their own values. Any other activity, Voice included, maps to
            // the calls value.
            var actionType = recordLogActivityType == RecordLogActivityType.Data ? AnalyticsConstants.Values.Billing.Statements.ViewRoamingData :
                recordLogActivityType == RecordLogActivityType.Text ? AnalyticsConstants.Values.Billing.Statements.ViewRoamingTexts : AnalyticsConstants.Values.Billing.Statements.ViewRoamingCalls;

            var cpsbsAnalytics = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.Billing.ElementName, actionType }
            };
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingViewIRAction, cpsbsAnalytics);
        }

#endregion
    }
}
