/*
 * Prepares the header of a record log screen for one line: the line name, the billing cycle range,
 * and a count summary whose wording depends on the activity type and on the plan type selected in
 * the supplied drop-down. All texts are computed once in the constructor from the usage totals in
 * RecordLogLineInformation, and nothing in this class recomputes them when the drop-down selection
 * changes. A missing total at any level of the chain counts as zero.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class RecordLogLineDetailsViewModel : BaseViewModel
    {
        readonly RecordLogLineInformation _lineInformation;
        readonly System.DateTime _cycleStart;
        readonly System.DateTime _cycleEnd;
        readonly RecordLogActivityType _activityType;
        bool _isCurrentActivityTypeData;

        public RecordLogLineDetailsViewModel(UsageDetails details, RecordLogLineInformation lineInformation, RecordLogActivityType activityType, DropDownViewModel<RecordLogPlanType> dropDownViewModel)
        {
            _lineInformation = lineInformation;
            // Cycle dates are converted with ToEasternDateTime before formatting and are used only
            // for the range texts built at the end of the constructor.
            _cycleStart = details.CycleStartDate.ToEasternDateTime();
            _cycleEnd = details.CycleEndDate.ToEasternDateTime();
            _activityType = activityType;
            // Must come before GetDataCountText, which returns empty text unless this flag is
            // true.
            IsCurrentActivityTypeData |= activityType == RecordLogActivityType.Data;
            // Assigned before GetCountText because the voice and text branches read
            // DropDownViewModel.SelectedKey and would dereference a null property otherwise.
            DropDownViewModel = dropDownViewModel;
            TotalCountTextOrIRDataTitle = GetCountText();
            DataCountText = GetDataCountText();
            LineName = _lineInformation.LineName;
            BillingCycleText = _cycleStart.ToFullMonthRange(_cycleEnd);
            // The second call passes true to ToFullMonthRange to get the accessibility variant of
            // the same range.
            BillingCycleAccessibilityText = _cycleStart.ToFullMonthRange(_cycleEnd, true);
        }

        public bool IsCurrentActivityTypeData
        {
            get => _isCurrentActivityTypeData;
            set { SetProperty(ref _isCurrentActivityTypeData, value); NotifyPropertyChanged(nameof(IsCurrentActivityTypeData)); }
        }
        public string TotalCountTextOrIRDataTitle { get; private set; }
        public string DataCountText { get; private set; }
        public string DataCountAccessibilityText { get; private set; }
        public string LineName { get; private set; }
        public string BillingCycleText { get; private set; }
        public string BillingCycleAccessibilityText { get; private set; }
        public DropDownViewModel<RecordLogPlanType> DropDownViewModel { get; private set; }

        string GetCountText()
        {
            // For data, the title is fixed text and the actual amount goes to DataCountText; an
            // unlisted activity type yields null.
            switch (_activityType)
            {
                case RecordLogActivityType.Voice:
                    return GetCallsCountText();
                case RecordLogActivityType.Text:
                    return GetMessagesCountText();
                case RecordLogActivityType.Data:
                    return LocalizedStrings.RecordLog_InternationalRoamingDataTitle;
                default:
                    return null;
            }
        }

        string GetCallsCountText()
        {
            var count = 0;
            // A selected key with no matching case leaves count at 0.
            switch(DropDownViewModel.SelectedKey)
            {
                case RecordLogPlanType.All:
                    count = _lineInformation?.UsageTotals?.CallsTotal ?? 0;
                    break;
                case RecordLogPlanType.Domestic:
                    count = _lineInformation?.ServiceUsageTotals?.Domestic?.CallsTotal ?? 0;
                    break;
                case RecordLogPlanType.InternationalLongDistance:
                    count = _lineInformation?.ServiceUsageTotals?.InternationalLongDistance?.CallsTotal ?? 0;
                    break;
                case RecordLogPlanType.InternationalRoaming:
                    count = _lineInformation?.ServiceUsageTotals?.InternationalRoaming?.CallsTotal ?? 0;
                    break;
            }
            // Exactly 1 picks the singular format, while 0 or 3 use the plural one; for example, 3
            // calls gives the plural text with 3 substituted.
            return string.Format(count == 1 ? LocalizedStrings.RecordLog_CallsThisCycleSingle : LocalizedStrings.RecordLog_CallsThisCycle, count);
        }

        string GetMessagesCountText()
        {
            var count = 0;
            // Only All, Domestic and InternationalRoaming are counted here;
            // InternationalLongDistance or any other key leaves count at 0.
            switch(DropDownViewModel.SelectedKey)
            {
                case RecordLogPlanType.All:
                    count = _lineInformation?.UsageTotals?.MessagesTotal ?? 0;
                    break;
                case RecordLogPlanType.Domestic:
                    count = _lineInformation?.ServiceUsageTotals?.Domestic?.MessagesTotal ?? 0;
                    break;
                case RecordLogPlanType.InternationalRoaming:
                    count = _lineInformation?.ServiceUsageTotals?.InternationalRoaming?.MessagesTotal ?? 0;
                    break;
            }
            return string.Format(count == 1 ? LocalizedStrings.RecordLog_TextsThisCycleSingle : LocalizedStrings.RecordLog_TextsThisCycle, count);
        }

        string GetDataCountText()
        {
            // Also sets DataCountAccessibilityText as a side effect, so both data texts are empty
            // together for non-data activity.
            if(!IsCurrentActivityTypeData)
            {
                DataCountAccessibilityText = string.Empty;
                return string.Empty;
            }
            // Only the international roaming data total is shown, and the same two-decimal
            // conversion feeds both the visible and the accessibility texts.
            var dataAmount = _lineInformation?.ServiceUsageTotals?.InternationalRoaming?.DataTotal ?? 0;
            var dataFormat = LocalizedStrings.RecordLog_DataFormat;
            DataCountAccessibilityText = string.Format(LocalizedStrings.Accessibility_RecordLogDataCount, dataAmount.ToDoubleWithDecimalPointsWithoutRounding(2));
            return string.Format(dataFormat, dataAmount.ToDoubleWithDecimalPointsWithoutRounding(2));
        }
    }
}
