using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    /// <summary>
    /// View model for one financed device's row: labels, balances, payment state and accessibility
    /// text, all computed once when the instance is built.
    /// </summary>
    public class DeviceDetailsViewModel : BaseViewModel
    {
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        private string _deviceProtectionValue;
        private string _promotionalDiscountValue;
        private BaseDevice _device;

        public ReactiveCommand<Unit, Unit> MakeAdditionalPaymentCommand;

        /// <summary>
        /// Creates a new instance of DeviceDetailsViewModel with the appropriate dependency
        /// injections and properties.
        /// </summary>
        public static DeviceDetailsViewModel NewInstance(CompositeDisposable parentDisposables, BaseDevice device)
        {
            // Resolved from the container so the constructor's image manager and phone formatter
            // are injected; the caller supplies the device afterwards.
            var viewModel = DependencyContainer.Get<DeviceDetailsViewModel>();
            viewModel.InheritedParentDisposables = parentDisposables;
            viewModel._device = device;
            // Protection value is set only when Insured is true; a null or false device leaves it
            // null, which later hides the protection row.
            viewModel._deviceProtectionValue = device?.Insured == true ? LocalizedStrings.Active : null;
            // Example: a discount of 25 becomes the localized text wrapped around a dollar string
            // such as "$25.00"; with no promotion the value stays null.
            viewModel._promotionalDiscountValue = device?.HasPromotion == true ? string.Format(LocalizedStrings.PlanDevice_PromotionalDiscount, device?.PromotionDiscount.ToAmountWithDollarSignString()) : null;
            // The command must exist before InitializeProperties runs so the view can bind it
            // right away.
            viewModel.MakeAdditionalPaymentCommand = ReactiveCommand.Create(viewModel.MakeAddditionalPayment);
            // Must run after _device and the two cached values are set, since every property below
            // reads them.
            viewModel.InitializeProperties(viewModel);

            return viewModel;
        }

        /// <summary>
        /// Initialize all properties visible in the view.
        /// </summary>
        /// <param name="viewModel">A singluar view model instance.</param>
        private void InitializeProperties(DeviceDetailsViewModel viewModel)
        {
            viewModel.DollarSign = LocalizedStrings.DollarSign;
            viewModel.DeviceDetailsText = LocalizedStrings.AccountLine_DeviceDetails;
            viewModel.DeviceBalanceText = LocalizedStrings.PlanDevice_Balance;
            viewModel.InsurancePolicyText = LocalizedStrings.PlanDevice_InsurancePolicy;
            viewModel.MonthlyDevicePaymentText = LocalizedStrings.PlanDevice_MonthlyDevicePayment;
            viewModel.MakeAdditionalPaymentText = LocalizedStrings.AccountLine_MakeAdditionalPayment;
            viewModel.DevicePaidInFullTitleText = LocalizedStrings.AccountLine_DevicePaidInFull_Title;
            viewModel.DevicePaidInFullDescriptionText = LocalizedStrings.AccountLine_DevicePaidInFull_Description;
            viewModel.ModelName = _device?.Model;
            viewModel.ImageUrl = DetermineDeviceImage(_device);
            // A null device passes a null line number to the formatter.
            viewModel.PhoneNumber = _phoneNumberFormatProvider.Format(_device?.LineNumber);
            viewModel.RemainingDeviceBalance = _device?.RemainingBalance.ToAmountWithoutSymbolString();
            viewModel.InsurancePolicyValue = _deviceProtectionValue;
            viewModel.PromotionalDiscountValue = _promotionalDiscountValue;
            viewModel.MonthlyDevicePaymentValue = _device?.MonthlyDevicePayment.ToAmountWithoutSymbolString();
            // A null device counts as having no remaining balance, so balance-only parts stay
            // hidden.
            viewModel.HasRemainingBalance = _device != null && _device.RemainingBalance > 0.00m;
            // Paid in full means exactly zero remaining and not BYOD; a null device never shows
            // it.
            viewModel.ShouldShowDevicePaidInFull = _device != null && _device.RemainingBalance == 0.00m && !_device.IsBYOD;
            // With a null device the format still runs and produces the template with an empty
            // IMEI slot.
            viewModel.IMEIValue = string.Format(LocalizedStrings.PlanDevice_IMEIFormat, _device?.IMEI);
            viewModel.TotalDeviceBalance = string.Format(LocalizedStrings.PlanDevice_OfTotalBalance, _device?.Price.ToAmountWithDollarSignString());
            viewModel.PaymentsRemaining = string.Format(LocalizedStrings.PlanDevice_PaymentsRemaining, _device?.RemainingPaymentCount);
            // Both parts are joined even when only one is present, so "Black" with no capacity
            // reads "Black, ".
            viewModel.ModelDetails = (!string.IsNullOrWhiteSpace(_device?.Color) || !string.IsNullOrWhiteSpace(_device?.Capacity))
                ? string.Format("{0}, {1}", _device?.Color, _device?.Capacity) : null;
            // Protection shows only while the SMPP flag is off.
            viewModel.HasDeviceProtection = !string.IsNullOrEmpty(_deviceProtectionValue) && DynamicConfigManager.GetFeatureFlag(FeatureFlagType.SMPP) == false;
            // Promotion shows only when a discount string exists and the promotions flag is on.
            viewModel.HasPromotionalDiscount = !string.IsNullOrEmpty(_promotionalDiscountValue) && DynamicConfigManager.GetFeatureFlag(FeatureFlagType.AccountLinePromotions);
            // The payment button needs at least 1.00 remaining, so a balance between 0 and 1 shows
            // neither this button nor paid in full.
            viewModel.ShouldShowMakeAdditionalPayment = _device != null && _device.RemainingBalance >= 1.00M;

            // Accessibility labels are built last because they read properties assigned above;
            // moving them earlier would leave those parts empty.
            viewModel.InsuranceAccessibilityLabel = string.Format("{0} {1}", InsurancePolicyText, InsurancePolicyValue);
            // Example: "Device balance $ 120.00 of $600.00" when the localized texts follow that
            // shape.
            viewModel.DeviceBalanceAccessibilityLabel = string.Format("{0} {1} {2} {3}", DeviceBalanceText, DollarSign, RemainingDeviceBalance, TotalDeviceBalance);
            viewModel.DeviceModelDetailAccessibilityLabel = string.Format("{0} {1}", ModelName, ModelDetails);
            viewModel.MonthlyDevicePaymentAccessibilityLabel = string.Format("{0} {1} {2}", MonthlyDevicePaymentText, DollarSign, MonthlyDevicePaymentValue);
        }

        public DeviceDetailsViewModel(IImageManager imageManager, IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            ImageManager = imageManager;
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
        }

        #region Properties

        public IImageManager ImageManager { get; private set; }

        /// <summary>
        /// When Make Additional Payment is pressed, this callback is invoked to bubble up
        /// the event to the parent.
        /// </summary>
        public Action<BaseDevice> MakeAdditionalPaymentPressed { get; set; }

        /// <summary>
        /// Determines if the remaining balance is greater than $0.
        /// This will show/hide the following:
        /// 1) Image Container
        /// 2) Total balance of device + BYOD device text
        /// 3) Payments Remaining text
        /// 4) Make Additional Payment button
        /// </summary>
        public bool HasRemainingBalance { get; set; }

        /// <summary>
        /// Determines if there is a promotional discount.
        /// </summary>
        public bool HasPromotionalDiscount { get; set; }

        /// <summary>
        /// Determines if there is at least $1 remaining for the device.
        /// </summary>
        public bool ShouldShowMakeAdditionalPayment { get; set; }

        /// <summary>
        /// Determines if there is $0 remaining for the device.
        /// </summary>
        public bool ShouldShowDevicePaidInFull { get; set; }

        #region This will be deprecated when SMPP goes live

        /// <summary>
        /// Determines if a device has device protection. This property should
        /// be removed after SMPP goes live.
        /// </summary>
        [Obsolete("Delete this property after SMPP is live.")]
        public bool HasDeviceProtection { get; set; }

        /// <summary>
        /// Title text on top of the device protection row. eg. Device protection policy
        /// This property should be removed after SMPP goes live.
        /// </summary>
        [Obsolete("Delete this property after SMPP is live.")]
        public string InsurancePolicyText { get; set; }

        /// <summary>
        /// Additional value in device protection row. eg. "Active" or a hyperlink that is only visible when enrolled
        /// This property should be removed after SMPP goes live.
        /// </summary>
        [Obsolete("Delete this property after SMPP is live.")]
        public string InsurancePolicyValue { get; set; }

        /// <summary>
        /// insurance accessibility prop
        /// This property should be removed after SMPP goes live.
        /// </summary>
        [Obsolete("Delete this property after SMPP is live.")]
        public string InsuranceAccessibilityLabel { get; set; }

        #endregion

        ////////////////////////////////////
        // BEGIN DEVICE DETAILS VIEW      //
        ////////////////////////////////////
        /// <summary>
        /// Device details text.
        /// </summary>
        public string DeviceDetailsText { get; set; }

        /// <summary>
        /// Device balance text.
        /// </summary>
        public string DeviceBalanceText { get; set; }

        /// <summary>
        /// Monthly device payment text.
        /// </summary>
        public string MonthlyDevicePaymentText { get; set; }

        /// <summary>
        /// Make additional payment text.
        /// </summary>
        public string MakeAdditionalPaymentText { get; set; }

        /// <summary>
        /// Payment plan paid in full text.
        /// </summary>
        public string DevicePaidInFullTitleText { get; set; }

        /// <summary>
        /// Payment plan paid in full description text.
        /// </summary>
        public string DevicePaidInFullDescriptionText { get; set; }

        #endregion

        #region Bindable Values

        ///////////////////////////////////
        // BEGIN DEVICE DETAILS VIEW     //
        ///////////////////////////////////
        /// <summary>
        /// Dollar sign ($).
        /// </summary>
        public string DollarSign { get; set; }

        /// <summary>
        /// Device manufacturer and model name.
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// Device model details (Color, Storage, etc.)
        /// </summary>
        public string ModelDetails { get; set; }

        /// <summary>
        /// Device image url.
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Device phone number.
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Device IMEI.
        /// </summary>
        public string IMEIValue { get; set; }

        /// <summary>
        /// Device's remaining balance.
        /// </summary>
        public string RemainingDeviceBalance { get; set; }
        /// <summary>
        /// Total device balance.
        /// </summary>
        public string TotalDeviceBalance { get; set; }


        /// <summary>
        /// Promotional Discount applied to payment plan
        /// </summary>
        public string PromotionalDiscountValue { get; set; }

        /// <summary>
        /// Monthly device payment's value.
        /// </summary>
        public string MonthlyDevicePaymentValue { get; set; }

        /// <summary>
        /// Payments remaining.
        /// </summary>
        public string PaymentsRemaining{ get; set; }
        #endregion

        #region A11y properties

        /// <summary>
        /// Device balance accessibility label.
        /// </summary>
        public string DeviceBalanceAccessibilityLabel { get; set; }

        /// <summary>
        /// Device model accessibility label.
        /// </summary>
        public string DeviceModelDetailAccessibilityLabel { get; set; }

        /// <summary>
        /// Monthly device payment accessibility label.
        /// </summary>
        public string MonthlyDevicePaymentAccessibilityLabel { get; set; }

        #endregion

        #region Action Handler's

        /// <summary>
        /// Notifies the parent first, then records the button action for analytics.
        /// </summary>
        private void MakeAddditionalPayment()
        {
            MakeAdditionalPaymentPressed?.Invoke(_device);
            AnalyticsManager.Track(Resources.AnalyticsConstants.EventNames.MakeOneTimeDevicePayment.MakeOneTimeDevicePaymentButtonAction);
        }

        /// <summary>
        /// Determines which device image to show based on backup options
        /// </summary>
        /// <returns>Image URL</returns>
        /// <param name="device">Device</param>
        private string DetermineDeviceImage(BaseDevice device)
        {
            // Set backup image type
            var physicalDeviceType = device?.PhysicalDeviceType;
            // Empty string is returned when there is no image URL and the device type is not
            // mapped or is missing.
            var deviceImageUrl = string.Empty;

            // If there's an image URL, present it first
            if(device?.ImageUrl != null)
            {
                // A non-null URL is used as is, even when empty.
                return device.ImageUrl;
            }

            // If no URL exists and physical device type exists, show the matching backup image
            if (physicalDeviceType != null)
            {
                // These are local image names, not URLs; the view has to resolve them as bundled
                // assets.
                switch (physicalDeviceType)
                {
                    case PhysicalDeviceType.Phone:
                        deviceImageUrl = "mobile_backup";
                        break;
                    case PhysicalDeviceType.Tablet:
                        deviceImageUrl = "tablet_backup";
                        break;
                    case PhysicalDeviceType.Smartwatch:
                        deviceImageUrl = "watch_backup";
                        break;
                    default:
                        break;
                }
            }

            return deviceImageUrl;
        }

        #endregion
    }
}
