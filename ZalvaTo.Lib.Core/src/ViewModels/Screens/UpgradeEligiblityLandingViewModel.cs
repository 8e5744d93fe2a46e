/*
 * Builds the state of an upgrade-eligibility landing screen from one device: a heading, a list of
 * description cells, section visibility flags and three commands. The static factory resolves the
 * view model from the container, which calls the constructor with the configuration manager. When
 * a device is given, the factory then derives the device-dependent values from its eligibility
 * status, insurance flag, promotion flag and balances. The commands and the promotional row either
 * hand control back through the two callback properties or open configured URLs in a web view.
 * Screen tracking reports initialization and, because all data counts as preloaded, reports
 * rendering right after it.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using Splat;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class UpgradeEligiblityLandingViewModel : ScreenViewModel
    {
        private readonly IConfigurationManager _configurationManager;
        /// <summary>
        /// Set only by NewInstance when a device is passed. Otherwise it stays null:
        /// MakeAdditionalPayment then hands null to its callback, and DetermineValuesForPageView
        /// reads it through null-conditional access.
        /// </summary>
        private BaseDevice _device;

        /// <summary>
        /// With a null device, only the constructor's fixed texts and commands plus the promotional
        /// row are set; the heading and description stay null and every flag stays false.
        /// </summary>
        public static UpgradeEligiblityLandingViewModel NewInstance(BaseDevice device)
        {
            var viewModel = DependencyContainer.Get<UpgradeEligiblityLandingViewModel>();

            if (device != null)
            {
                viewModel._device = device;
                var upgradeEligibilityStatus = device.UpgradeEligibilityStatus;
                viewModel.UpgradeYourDeviceHeading = viewModel.DetermineUpgradeYourDeviceHeadingText(device.UpgradeEligibilityStatus);
                viewModel.UpgradeYourDeviceDescription = viewModel.DetermineUpgradeYourDeviceDescriptionText(
                                                                                                device.UpgradeEligibilityStatus, 
                                                                                                device.Insured, 
                                                                                                device.HasPromotion, 
                                                                                                device.RemainingBalanceEU.ToAmountWithDollarSignString());
                // Uses RemainingBalance, while the description text formats RemainingBalanceEU. A
                // balance of 0.50 gives false, so the payment button stays hidden even when
                // payment is needed.
                var showRemainingBalanceSection = device.RemainingBalance >= 1;
                viewModel.ShowPromotionalDetailsSection = viewModel.DetermineShowPromotionalDetailsSection(device.UpgradeEligibilityStatus, device.HasPromotion);
                viewModel.ShowSMPPSection = device.Insured;
                // Only NOT_YET_ELIGIBLE counts as needing payment; ELIGIBLE_PAYMENT_PENDING does
                // not.
                viewModel.NeedsPaymentForUpgrade = device.UpgradeEligibilityStatus == UpgradeEligibilityStatusType.NOT_YET_ELIGIBLE;
                // Both conditions must hold: NOT_YET_ELIGIBLE with a balance of 120 shows the
                // button, but ELIGIBLE with the same balance does not.
                viewModel.ShowMakeAdditionalPayment = viewModel.NeedsPaymentForUpgrade && showRemainingBalanceSection;
            }

            // Built outside the null check so the row exists even without a device; whether it is
            // shown depends on ShowPromotionalDetailsSection.
            viewModel.ReviewPromotionalDetails = viewModel.SetupReviewPromotionalDetails();

            return viewModel;
        }

        /// <summary>
        /// Sets only device-independent texts and commands. NewInstance fills the device fields
        /// after the container has built the instance.
        /// </summary>
        public UpgradeEligiblityLandingViewModel(IConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;

            ScreenTitle = LocalizedStrings.UpgradeEligibilityLanding_Title;
            MakeAdditionalPaymentButtonText = LocalizedStrings.UpgradeEligibilityLanding_MakeAdditionalPayment;
            FindAStoreButtonText = LocalizedStrings.UpgradeEligibilityLanding_FindStore;
            FileAClaimButtonText = LocalizedStrings.UpgradeEligibilityLanding_FileClaim;
            PromotionalDetailsButtonText = LocalizedStrings.UpgradeEligibilityLanding_ReviewPromotionalDetails;
            SMPPHeaderText = LocalizedStrings.UpgradeEligibilityLanding_LostDamagedDevice;
            SMPPDescriptionText = LocalizedStrings.UpgradeEligibilityLanding_LostDamagedDeviceDescription;
            FileAClaimAccessibilityHint = LocalizedStrings.Accessibility_Hint_UpgradeLandingPage_FileAClaim;
            ReviewPromotionalDetailsAccessibilityHint = LocalizedStrings.Accessibility_Hint_UpgradeLandingPage_ReviewPromotionalDetails;
            // ReactiveCommand.Create over a parameterless Action gives Unit input and output,
            // which matches the property types.
            MakeAdditionalPaymentCommand = ReactiveCommand.Create(MakeAdditionalPayment);
            FindAStoreCommand = ReactiveCommand.Create(FindAStore);
            FileAClaimCommand = ReactiveCommand.Create(FileAClaim);
        }

        /// <summary>
        /// The same id is used for both the initialization event and the rendered event.
        /// </summary>
        protected override string InitializedAnalyticsId => Resources.AnalyticsConstants.EventNames.EarlyUpgrade.PageView;
        public string UpgradeYourDeviceHeading { get; set; }
        public List<SingleElementCellViewModel> UpgradeYourDeviceDescription { get; set; }
        public string MakeAdditionalPaymentButtonText { get; set; }
        public string FindAStoreButtonText { get; set; }
        public string FileAClaimButtonText { get; set; }
        public string PromotionalDetailsButtonText { get; set; }
        public string SMPPHeaderText { get; set; }
        public string SMPPDescriptionText { get; set; }
        public string FileAClaimAccessibilityHint { get; set; }
        public string ReviewPromotionalDetailsAccessibilityHint { get; set; }
        public bool NeedsPaymentForUpgrade { get; set; }
        /// <summary>
        /// Private setter because the factory computes it from NeedsPaymentForUpgrade and the
        /// balance check.
        /// </summary>
        public bool ShowMakeAdditionalPayment { get; private set; }
        public bool ShowPromotionalDetailsSection { get; set; }
        public bool ShowSMPPSection { get; set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> MakeAdditionalPaymentCommand { get; set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FindAStoreCommand { get; set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FileAClaimCommand { get; set; }
        /// <summary>
        /// Callbacks are supplied by the owner of the screen; while they are null, the invocations
        /// do nothing.
        /// </summary>
        public Action OnNavigateToPromotionalDetails { get; set; }
        public Action<BaseDevice> OnMakeAdditionalPaymentPressed { get; set; }
        public SingleElementViewModel ReviewPromotionalDetails { get; set; }

        /// <summary>
        /// ELIGIBLE and ELIGIBLE_PAYMENT_PENDING share the upgrade heading; any other status,
        /// NOT_YET_ELIGIBLE included, gets the early-upgrade heading.
        /// </summary>
        private string DetermineUpgradeYourDeviceHeadingText(UpgradeEligibilityStatusType eligibilityStatus)
        {
            if (eligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE || eligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE_PAYMENT_PENDING)
            {
                return LocalizedStrings.UpgradeEligibilityLanding_UpgradeYourDevice;
            }

            return LocalizedStrings.UpgradeEligibilityLanding_WantAnEarlyUpgrade;
        }

        /// <summary>
        /// Cells follow a fixed order: the status text (which varies with insurance), an optional
        /// promotion line, then a closing line. For example, insured, NOT_YET_ELIGIBLE and with a
        /// promotion gives three cells: the not-eligible text, the balance line and the must-work
        /// line; the promotion is skipped because the device is not eligible. Uninsured and
        /// ELIGIBLE with a promotion gives three cells: the eligible text, the discount line and
        /// the to-upgrade line.
        /// </summary>
        private List<SingleElementCellViewModel> DetermineUpgradeYourDeviceDescriptionText(
            UpgradeEligibilityStatusType eligibilityStatus,
            bool hasSMPP,
            bool hasPromotion,
            string remainingBalanceEU
        )
        {
            var downgradeList = new List<string>();

            if (hasSMPP)
            {
                if (eligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE)
                {
                    downgradeList.Add(LocalizedStrings.UpgradeEligibilityLanding_Description_EligibleSMPP);
                }
                else if (eligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE_PAYMENT_PENDING)
                {
                    downgradeList.Add(LocalizedStrings.UpgradeEligibilityLanding_Description_EligibleSMPP_PendingAutopay);
                }
                else
                {
                    // The not-eligible branch is the same with or without insurance and adds two
                    // lines; the formatted balance fills the placeholder of the localized
                    // template.
                    downgradeList.Add(LocalizedStrings.UpgradeEligibilityLanding_Description_NotEligible);
                    downgradeList.Add(string.Format(LocalizedStrings.UpgradeEligibilityLanding_Description_RemainingBalanceEU, remainingBalanceEU));
                }
            }
            else
            {
                if (eligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE)
                {
                    downgradeList.Add(LocalizedStrings.UpgradeEligibilityLanding_Desctiption_EligibleNoSMPP);
                }
                else if (eligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE_PAYMENT_PENDING)
                {
                    downgradeList.Add(LocalizedStrings.UpgradeEligibilityLanding_Description_EligibleNoSMPP_PendingAutopay);
                }
                else
                {
                    downgradeList.Add(LocalizedStrings.UpgradeEligibilityLanding_Description_NotEligible);
                    downgradeList.Add(string.Format(LocalizedStrings.UpgradeEligibilityLanding_Description_RemainingBalanceEU, remainingBalanceEU));
                }
            }

            // Reuses the section-visibility rule so the promotional line and the promotional
            // section always appear together.
            if(DetermineShowPromotionalDetailsSection(eligibilityStatus, hasPromotion))
            {
                downgradeList.Add(LocalizedStrings.UpgradeEligibilityLanding_Desctiption_PromotionalDiscount);
            }

            // Uses the same eligible pair as the heading, so the heading and the closing line
            // agree.
            if (eligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE || eligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE_PAYMENT_PENDING)
            {
                downgradeList.Add(LocalizedStrings.UpgradeEligibilityLanding_Desctiption_ToUpgrade);
            }
            else
            {                
                downgradeList.Add(LocalizedStrings.UpgradeEligibilityLanding_Description_YourDeviceMustWork);
            }

            var viewModels = new List<SingleElementCellViewModel>();
            foreach(var description in downgradeList)
            {
                // Each string becomes one cell, with an empty second value.
                viewModels.Add(new SingleElementCellViewModel(description, string.Empty));
            }
            return viewModels;
        }
        /// <summary>
        /// The row shows the same localized text as PromotionalDetailsButtonText; selecting it
        /// calls PromotionalDetails, which forwards to OnNavigateToPromotionalDetails.
        /// </summary>
        private SingleElementViewModel SetupReviewPromotionalDetails()
        {
            return new SingleElementViewModel(
                LocalizedStrings.UpgradeEligibilityLanding_ReviewPromotionalDetails,
                "",
                true,
                true,
                false,
                false,
                ""
            )
            {
                OnElementSelected = () => PromotionalDetails()
            };
        }

        /// <summary>
        /// Any status other than NOT_YET_ELIGIBLE qualifies, but only when the device has a
        /// promotion.
        /// </summary>
        private bool DetermineShowPromotionalDetailsSection(UpgradeEligibilityStatusType eligibilityStatus, bool hasPromotion)
        {
            return eligibilityStatus != UpgradeEligibilityStatusType.NOT_YET_ELIGIBLE && hasPromotion;
        }
        
        public void PromotionalDetails()
        {
            // No analytics event is sent here, unlike the three command handlers.
            OnNavigateToPromotionalDetails?.Invoke();
        }

        private void MakeAdditionalPayment()
        {
            // The callback runs before the tracking call, so the owner receives the stored device
            // first.
            OnMakeAdditionalPaymentPressed?.Invoke(_device);
            AnalyticsManager.Track(Resources.AnalyticsConstants.EventNames.MakeOneTimeDevicePayment.MakeOneTimeDevicePaymentButtonAction);
        }

        private void FindAStore()
        {
            // Opens the configured URL in a native web view. If WebHandler is null, nothing opens,
            // but the tracking call on the next line still runs.
            WebHandler?.ShowNativeWebViewController(_configurationManager.FindAStoreUrl);
            AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.EarlyUpgrade.FindAStoreAction);
        }

        private void FileAClaim()
        {
            WebHandler?.ShowNativeWebViewController(_configurationManager.FileAClaimUrl);
            AnalyticsManager?.Track(Resources.AnalyticsConstants.EventNames.EarlyUpgrade.FileClaimAction);
        }

        /// <summary>
        /// Being true makes TrackScreenInitialization send the rendered event straight away.
        /// </summary>
        protected override bool HasOnlyPreloadedData => true;

        /// <summary>
        /// Each call sends two events: initialization with the NoRender status, then a rendered
        /// event with the Complete status. Both carry the page summary string.
        /// </summary>
        public override void TrackScreenInitialization()
        {
            var initData = new Dictionary<string, object>
            {
                { Resources.AnalyticsConstants.Variables.RenderingStatus, Resources.AnalyticsConstants.Values.RenderingStatus.NoRender },
                { Resources.AnalyticsConstants.Variables.EarlyUpgrade.PageViewAdditionalInfo, DetermineValuesForPageView() }
            };
            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, initData);

            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered();
            }
        }

        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var renderingStatus = hasError ? Resources.AnalyticsConstants.Values.RenderingStatus.Error : Resources.AnalyticsConstants.Values.RenderingStatus.Complete;
            // A dictionary passed by the caller is changed in place; if it already holds either
            // key, Dictionary.Add throws ArgumentException.
            values = values ?? new Dictionary<string, object>();
            values.Add(Resources.AnalyticsConstants.Variables.RenderingStatus, renderingStatus);
            values.Add(Resources.AnalyticsConstants.Variables.EarlyUpgrade.PageViewAdditionalInfo, DetermineValuesForPageView());

            // The rendered event reuses InitializedAnalyticsId as its event name.
            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        /// <summary>
        /// The summary fills the localized template with the status, then Yes or No for insurance
        /// and for promotion. Without a device the status is null, which string.Format renders as
        /// empty, and both flags come out as No because null is not equal to true.
        /// </summary>
        private string DetermineValuesForPageView()
        {
            var eligibilityStatus = _device?.UpgradeEligibilityStatus;
            var insured = _device?.Insured == true ? LocalizedStrings.Yes : LocalizedStrings.No;
            var hasPromotion = _device?.HasPromotion == true ? LocalizedStrings.Yes : LocalizedStrings.No;
            return string.Format(LocalizedStrings.DeviceUpgradeAdditionalDetails, eligibilityStatus, insured, hasPromotion);
        }
    }
}
