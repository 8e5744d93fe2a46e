/*
 * Builds one display row of a usage record log from a UsageDetailRecord. The static factory takes
 * an instance from the dependency container and derives each icon name, text and flag through the
 * UsageDetailRecordUtil and RecordLogUtil helpers. It then composes a single accessibility
 * sentence from those results. Only the phone number or country text is computed on read, using
 * the injected phone number format provider and the stored record.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class RecordLogCellViewModel : BaseViewModel
    {
        UsageDetailRecord _record;
        readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        bool _isCurrentActivityTypeData;

        public static RecordLogCellViewModel NewInstance(UsageDetailRecord record, bool firstInGroup = false, bool lastInGroup = false, bool lastInList = false)
        {
            var recordLogCell = DependencyContainer.Get<RecordLogCellViewModel>();
            recordLogCell.IsFirstInGroup = firstInGroup;
            recordLogCell.IsLastInGroup = lastInGroup;
            recordLogCell.IsLastInList = !lastInGroup || (lastInGroup & lastInList);
            // The steps run in dependency order. _record must be set before the accessibility text
            // because RecordLogInfoPhoneNoOrCountryInfo reads it. IsCurrentActivityTypeData must
            // come before IsWifiInternationalIconVisible, and IsWifi must come before the image
            // name and the accessibility text.
            recordLogCell._record = record;
            // Wi-Fi counts only for voice records, so a data or text record with Wifi set still
            // gets IsWifi false.
            recordLogCell.IsWifi = record.Wifi && record.ActivityType == UsageActivityType.Voice;
            recordLogCell.IsCurrentActivityTypeData |= record.ActivityType == UsageActivityType.Data;
            // The icon shows for a non-data international roaming record or for any Wi-Fi call;
            // for example, a roaming data record hides it, since it is data and cannot have IsWifi
            // true.
            recordLogCell.IsWifiInternationalIconVisible = (!recordLogCell.IsCurrentActivityTypeData && record.PlanType == UsagePlanType.InternationalRoaming) || recordLogCell.IsWifi;
            recordLogCell.DateText = record.ActivityTimestamp.ToShortMonthAndDayNumericString();
            recordLogCell.WifiInternationalImageName = UsageDetailRecordUtil.DetermineWifiAndInternationalImageName(recordLogCell.IsWifi);
            recordLogCell.DirectionImageName = UsageDetailRecordUtil.DetermineDirectionImageName(record);
            recordLogCell.TimeAndPlaceText = UsageDetailRecordUtil.DetermineTimeAndPlaceText(record);
            recordLogCell.AccessoryText = UsageDetailRecordUtil.DetermineAccessoryText(record);
            recordLogCell.RecordLogSectionHeaderAccessibilityText = record.ActivityTimestamp.ToFullMonthAndDayString();
            // The format always receives five arguments; a non-Wi-Fi call passes an empty string
            // in the third slot.
            recordLogCell.CellAcessibilityText = string.Format(
                LocalizedStrings.Accessibility_RecordLogCellTextFormat,
                RecordLogUtil.DetermineAccessibilityTextForDirectionImage(recordLogCell.DirectionImageName),
                recordLogCell.RecordLogInfoPhoneNoOrCountryInfo,
                recordLogCell.IsWifi ? LocalizedStrings.Accessibility_RecordLogWifiCall : string.Empty,
                RecordLogUtil.DetermineAccessibilityTextForTimeAndPlace(recordLogCell.TimeAndPlaceText),
                recordLogCell.AccessoryText
            );
            return recordLogCell;
        }

        public RecordLogCellViewModel(IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
        }

        public bool IsCurrentActivityTypeData
        {
            get => _isCurrentActivityTypeData;
            set { SetProperty(ref _isCurrentActivityTypeData, value); NotifyPropertyChanged(nameof(IsCurrentActivityTypeData)); }
        }
        public bool IsWifi { get; set; }
        public bool IsFirstInGroup { get; set; }
        public bool IsLastInGroup { get; set; }
        public bool IsLastInList { get; private set; }
        public bool IsWifiInternationalIconVisible { get; set; }
        public string DateText { get; set; }
        public string WifiInternationalImageName { get; set; }
        public string DirectionImageName { get; set; }
        /// <summary>
        /// Computed on every read from _record and the injected provider, rather than stored like
        /// the other texts.
        /// </summary>
        public string RecordLogInfoPhoneNoOrCountryInfo => UsageDetailRecordUtil.DeterminePhoneNoOrCountry(_record, _phoneNumberFormatProvider);
        public string TimeAndPlaceText { get; set; }
        public string AccessoryText { get; set; }
        public string RecordLogSectionHeaderAccessibilityText { get; set; }
        public string CellAcessibilityText { get; set; }
    }
}
