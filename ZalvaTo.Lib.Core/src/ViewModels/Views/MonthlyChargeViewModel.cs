/*
 * Presents one monthly bill charge: it formats the charge's description, amount, device info and
 * remaining balance, and for international long distance (ILD) and roaming charges it shows call,
 * text and data counts taken from the record-log line's usage totals. The charge type decides
 * which usage totals are read, which analytics event each command sends and which plan type is
 * passed on. Each command first records analytics and then hands off through the OnShowRecordLogs
 * or OnShowCharges callback. The owner must set these callbacks for any navigation to happen. A
 * null charge gives null description texts, zero counts and false flags.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class MonthlyChargeViewModel : BaseViewModel
    {
        /// <summary>
        /// Read through ?. everywhere, so it may be null.
        /// </summary>
        private readonly MonthlyCharge _monthlyCharge;
        /// <summary>
        /// Supplies the usage totals for the counts and is passed unchanged to both navigation
        /// callbacks.
        /// </summary>
        private readonly RecordLogLineInformation _recordLogLineInformation;
        private readonly string TAG = typeof(MonthlyChargeViewModel).Name;

        /// <summary>
        /// Base analytics variables for this row, possibly null. The per-type commands work on
        /// copies of it, while ShowCharges sends it as is.
        /// </summary>
        private Dictionary<string, object> dynamicParametersForSelectAction;

        public MonthlyChargeViewModel(
                       MonthlyCharge monthlyCharge,
                       RecordLogLineInformation recordLogLineInformation,
                       Dictionary<string, object> dynamicTrackingVariables = null)
        {
            _monthlyCharge = monthlyCharge;
            _recordLogLineInformation = recordLogLineInformation;
            dynamicParametersForSelectAction = dynamicTrackingVariables;
        }

        public string ChargeText => _monthlyCharge?.ChargeDescription;

        /// <summary>
        /// With a null charge, ?. short-circuits the whole chain, so the formatting extension is
        /// never called and the text is null.
        /// </summary>
        public string ChargeAmountText => _monthlyCharge?.ChargeAmount.ToNegativeAmountWithDollarSignString();

        /// <summary>
        /// Uses the device description when it has text and falls back to ChargeDetails otherwise;
        /// for example, a description of "" and details of "X" give "X".
        /// </summary>
        public string MonthlyChargeInfoText =>
            string.IsNullOrEmpty(_monthlyCharge?.DeviceDescription)
                ? _monthlyCharge?.ChargeDetails
                : _monthlyCharge?.DeviceDescription;

        public string CallsText => GetCallsText();

        public string MessagesText => GetMessagesText();

        /// <summary>
        /// When the charge is null, both format arguments are null, and string.Format renders them
        /// as empty.
        /// </summary>
        public string RemainingBalanceText => string.Format(LocalizedStrings.BillStatement_RemainingBalanceFormat, _monthlyCharge?.TotalChargeText, _monthlyCharge?.TotalChargeAmount.ToAmountWithDollarSignString());

        public string RecordLogSeparatorText => LocalizedStrings.BillStatement_RecordLogSeparator;

        public string ChargeAccessibilityText => $"{ChargeText} {ChargeAmountText}";

        public string DataText => string.Format(LocalizedStrings.BillStatement_DataFormat, GetDataCount());

        public string ViewChargesText => LocalizedStrings.BillStatement_Charges;

        public bool HasDeviceInfoText => !string.IsNullOrEmpty(MonthlyChargeInfoText);

        /// <summary>
        /// Uses IsNullOrWhiteSpace, so a whitespace-only total label counts as absent, unlike the
        /// IsNullOrEmpty check above.
        /// </summary>
        public bool HasRemainingBalanceText => !string.IsNullOrWhiteSpace(_monthlyCharge?.TotalChargeText);

        public bool HasDeviceInfo => HasDeviceInfoText || HasRemainingBalanceText;

        public bool HasCalls => GetCallsCount() > 0;

        /// <summary>
        /// A separator is needed only when another section follows. For example, 2 calls, 0 texts
        /// and 1.5 data give a calls separator but no messages separator.
        /// </summary>
        public bool HasCallsSeparator => HasCalls && (HasMessages || HasData);

        public bool HasMessages => GetMessagesCount() > 0;

        public bool HasMessagesSeparator => HasMessages && HasData;

        /// <summary>
        /// Any positive total counts, including fractions such as 0.01.
        /// </summary>
        public bool HasData => GetDataCount() > 0d;

        /// <summary>
        /// This property and HasILDCharges both return HasCharges. That method decides by the
        /// charge's own type, not by which property is read.
        /// </summary>
        public bool HasRoamingCharges => HasCharges();

        public bool HasILDCharges => HasCharges();

        public bool IsDeviceProtectionCharge => _monthlyCharge?.ChargeType == ChargeType.INSURANCE;

        public bool IsInternationalLongDistanceCharge => _monthlyCharge?.ChargeType == ChargeType.ILD;

        public bool IsInternationalRoamingCharge => _monthlyCharge?.ChargeType == ChargeType.ROAMING;

        /// <summary>
        /// If this or OnShowRecordLogs is unset, the commands still send analytics but navigate
        /// nowhere.
        /// </summary>
        public Action<RecordLogLineInformation, MonthlyCharge> OnShowCharges { get; set; }

        public Action<RecordLogLineInformation, RecordLogActivityType, RecordLogPlanType> OnShowRecordLogs { get; set; }

        /// <summary>
        /// A null charge makes the lifted comparison false, so the color is Black. A negative
        /// amount such as -5 gives Green, and zero gives Black.
        /// </summary>
        public TextColorType ChargeAmountTextColor => (_monthlyCharge?.ChargeAmount < 0)
                ? TextColorType.Green
                : TextColorType.Black;

        /// <summary>
        /// Each read of this getter builds a new command, so every binding gets its own instance.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ShowCallRecordLogs
        {
            get => ReactiveCommand.Create(() =>
            {
                // ILD and roaming send different events. Any other type skips analytics but still
                // reaches ShowRecordLogs, which only writes a trace.
                if (_monthlyCharge?.ChargeType == ChargeType.ILD)
                {
                    // Adds to a copy so the stored base variables stay unchanged. Dictionary.Add
                    // throws if the base set already holds this key.
                    var dynamicParameters = AddDynamicParametersForSelectAction();
                    dynamicParameters.Add(AnalyticsConstants.Variables.Billing.CurrentPageElementStandardName, AnalyticsConstants.Values.Billing.Statements.ViewILDCalls);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingViewILDAction, dynamicParameters);
                }
                else if (_monthlyCharge?.ChargeType == ChargeType.ROAMING)
                {
                    var dynamicParameters = AddDynamicParametersForSelectAction();
                    dynamicParameters.Add(AnalyticsConstants.Variables.Billing.CurrentPageElementStandardName, AnalyticsConstants.Values.Billing.Statements.ViewRoamingCalls);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingViewIRAction, dynamicParameters);
                }

                // Runs after any tracking, whatever the charge type.
                ShowRecordLogs(RecordLogActivityType.Voice);
            });
        }

        public ReactiveCommand<Unit, Unit> ShowTextRecordLogs
        {
            get => ReactiveCommand.Create(() =>
            {
                // Only roaming tracks text taps; an ILD charge goes straight to navigation.
                if (_monthlyCharge?.ChargeType == ChargeType.ROAMING)
                {
                    var dynamicParameters = AddDynamicParametersForSelectAction();
                    dynamicParameters.Add(AnalyticsConstants.Variables.Billing.CurrentPageElementStandardName, AnalyticsConstants.Values.Billing.Statements.ViewRoamingTexts);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingViewIRAction, dynamicParameters);
                }

                ShowRecordLogs(RecordLogActivityType.Text);
            });
        }

        public ReactiveCommand<Unit, Unit> ShowDataRecordLogs
        {
            get => ReactiveCommand.Create(() =>
            {
                // As with texts, only roaming sends analytics for data.
                if (_monthlyCharge?.ChargeType == ChargeType.ROAMING)
                {
                    var dynamicParameters = AddDynamicParametersForSelectAction();
                    dynamicParameters.Add(AnalyticsConstants.Variables.Billing.CurrentPageElementStandardName, AnalyticsConstants.Values.Billing.Statements.ViewRoamingData);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.BillingViewIRAction, dynamicParameters);
                }

                ShowRecordLogs(RecordLogActivityType.Data);
            });
        }

        public ReactiveCommand<Unit, Unit> ShowChargesList
        {
            get => ReactiveCommand.Create(ShowCharges);
        }


        /// <summary>
        /// Maps the charge type to the plan type given to the callback. A null charge or any other
        /// type only logs a trace.
        /// </summary>
        private void ShowRecordLogs(RecordLogActivityType activityType)
        {
            switch (_monthlyCharge?.ChargeType)
            {
                case ChargeType.ILD:
                    OnShowRecordLogs?.Invoke(_recordLogLineInformation, activityType, RecordLogPlanType.InternationalLongDistance);
                    break;
                case ChargeType.ROAMING:
                    OnShowRecordLogs?.Invoke(_recordLogLineInformation, activityType, RecordLogPlanType.InternationalRoaming);
                    break;
                default:
                    Logger.Trace(TAG, $"unexpected monthly charge type bound to the show record logs: {_monthlyCharge?.ChargeType}");
                    break;
            }
        }

        private void ShowCharges()
        {
            // Tracks before checking the type, so every charge type is recorded, including types
            // that then do nothing.
            AnalyticsManager.Track(AnalyticsConstants.EventNames.Billing.BillingViewChargesAction, dynamicParametersForSelectAction);
            switch (_monthlyCharge?.ChargeType)
            {
                case ChargeType.ILD:
                    OnShowCharges?.Invoke(_recordLogLineInformation, _monthlyCharge);
                    break;
                case ChargeType.ROAMING:
                    OnShowCharges?.Invoke(_recordLogLineInformation, _monthlyCharge);
                    break;
                default:
                    Logger.Trace(TAG, $"unexpected monthly charge type bound to the show charges: {_monthlyCharge?.ChargeType}");
                    break;
            }

        }

        private int GetCallsCount()
        {
            // Maps a null charge to INSURANCE so it falls into the default branch and returns 0. A
            // null anywhere in the totals chain also gives 0.
            switch (_monthlyCharge?.ChargeType ?? ChargeType.INSURANCE)
            {
                case ChargeType.ILD:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalLongDistance?.CallsTotal ?? 0;
                case ChargeType.ROAMING:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalRoaming?.CallsTotal ?? 0;
                default:
                    return 0;
            }
        }

        private string GetCallsText()
        {
            var callsCount = GetCallsCount();
            // Only a count of exactly 1 uses the singular format; 0 and 2 both use the plural one.
            return string.Format(callsCount == 1 ? LocalizedStrings.BillStatement_CallFormat : LocalizedStrings.BillStatement_CallsFormat, callsCount);
        }

        private int GetMessagesCount()
        {
            switch (_monthlyCharge?.ChargeType ?? ChargeType.INSURANCE)
            {
                case ChargeType.ILD:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalLongDistance?.MessagesTotal ?? 0;
                case ChargeType.ROAMING:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalRoaming?.MessagesTotal ?? 0;
                default:
                    return 0;
            }
        }

        private string GetMessagesText()
        {
            var messagesCount = GetMessagesCount();
            // Same singular rule as calls: only 1 text uses the singular format.
            return string.Format(messagesCount == 1 ? LocalizedStrings.BillStatement_TextFormat : LocalizedStrings.BillStatement_TextsFormat, messagesCount);
        }

        private double GetDataCount()
        {
            switch (_monthlyCharge?.ChargeType ?? ChargeType.INSURANCE)
            {
                case ChargeType.ILD:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalLongDistance?.DataTotal ?? 0;
                case ChargeType.ROAMING:
                    return _recordLogLineInformation?.ServiceUsageTotals?.InternationalRoaming?.DataTotal ?? 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// ILD counts only calls. Roaming counts calls, texts or data, so a roaming line with 0
        /// calls and 3 texts still returns true.
        /// </summary>
        private bool HasCharges()
        {

            switch (_monthlyCharge?.ChargeType)
            {
                case ChargeType.ILD:
                    return HasCalls;
                case ChargeType.ROAMING:
                    return HasCalls || HasMessages || HasData;
                default:
                    return false;
            }
        }

        private Dictionary<string, object> AddDynamicParametersForSelectAction()
        {
            // Builds a fresh dictionary for each command run, so the entries a command adds never
            // pile up in the shared base set.
            Dictionary<string, object> dictToAppend = new Dictionary<string, object>();
            dictToAppend.AddRange(dynamicParametersForSelectAction);
            return dictToAppend;
        }
    }
}
