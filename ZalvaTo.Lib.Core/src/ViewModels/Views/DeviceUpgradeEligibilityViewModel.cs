using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    /// <summary>
    /// Wraps one upgrade-eligibility card: shop link with analytics when a URL exists, otherwise a
    /// learn-more navigation row.
    /// </summary>
    public class DeviceUpgradeEligibilityViewModel : BaseViewModel
    {
        private readonly string _url;
        private readonly UpgradeEligibilityStatusType? _upgradeEligibilityStatus;

        private bool _isExternal;

        public DeviceUpgradeEligibilityViewModel(CompositeDisposable parentDisposables, DeviceUpgradeOptions deviceUpgradeOptions, IWebHandler _webHandler)
        {
            InheritedParentDisposables = parentDisposables;
            Title = deviceUpgradeOptions.Title;
            Description = deviceUpgradeOptions.Description;
            LinkText = deviceUpgradeOptions.LinkText;
            _url = deviceUpgradeOptions.Url;
            LinkCommand = ReactiveCommand.Create(OnLinkPressed);
            // A non-empty URL marks the card external; this decides whether the learn-more row
            // below is built.
            IsExternal = !string.IsNullOrEmpty(deviceUpgradeOptions.Url);
            _upgradeEligibilityStatus = deviceUpgradeOptions.UpgradeEligibilityStatus;
            WebHandler = _webHandler;
            IsByod = deviceUpgradeOptions.IsByod;

            // Early upgrade view model currently receives external links
            if (!IsExternal)
            {
                // Built only for non-external cards, so LearnMoreNavigationViewModel stays null
                // whenever a URL is present.
                LearnMoreNavigationViewModel = new SingleElementViewModel(LocalizedStrings.LearnMore, string.Empty, true, true, false, false, string.Empty)
                {
                    OnElementSelected = OnLearnMoreNavigationSelected
                };
            }
        }

        #region Properties
        /// <summary>
        /// Title for the device upgrade modal.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Description for the device upgrade modal.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Link text for the device upgrade modal.
        /// </summary>
        public string LinkText { get; set; }

        public string LinkButtonAccessibiliyHint => LocalizedStrings.Accessibility_Hint_Activate;

        /// <summary>
        /// Details if current plan type is BYOD
        /// </summary>
        public bool IsByod { get; set; }

        /// <summary>
        /// Details if the url is external
        /// </summary>
        public bool IsExternal
        {
            get
            {
                return _isExternal;
            }
            set
            {
                _isExternal = value;
                NotifyPropertyChanged(nameof(IsExternal));
            }
        }

        /// <summary>
        /// Used to override the default action performed when the
        /// learn more immediate area is selected
        /// </summary>
        public Action OnLearnMoreAction { get; set; }

        /// <summary>
        /// LearnMoreNavigationViewModel
        /// </summary>
        public SingleElementViewModel LearnMoreNavigationViewModel { get; set; }

        public ReactiveCommand<Unit, Unit> LinkCommand { get; set; }

        #endregion

        #region Action Handler's
        /// <summary>
        /// Called when the user has tapped the link button within the device upgrade options modal.
        /// </summary>
        public void OnLinkPressed()
        {
            // Without a URL the tap does nothing: no tracking and no web view.
            if (!string.IsNullOrEmpty(_url))
            {
                var analyticsVariables = new Dictionary<string, object>()
                {
                    {AnalyticsConstants.Variables.Common.CurrPageElemStrValue, DetermineValuesForShopDevicesButtonAction()}
                };

                // Eligibility takes priority over BYOD when picking the analytics event; the final
                // branch sends no variables.
                if (_upgradeEligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE)
                {
                     AnalyticsManager?.Track(AnalyticsConstants.EventNames.EarlyUpgrade.ShopDevices, analyticsVariables);
                }
                else if (IsByod)
                {
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.Byod.ShopDevices, analyticsVariables);
                }
                else
                {
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.EarlyUpgrade.LearnMoreLinkAction);
                }

                // The page opens after tracking; with no web handler only the event is recorded.
                WebHandler?.ShowNativeWebViewController(_url);
            }
        }

        /// <summary>
        /// Called when the user has tapped the image in the learn more card.
        /// This method only fires if the content is not external
        /// </summary>
        public void OnLearnMoreNavigationSelected()
        {
            // This will only fire if this is not an external link
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.EarlyUpgrade.LearnMoreNavigationAction);
            // Tracking always happens; the navigation itself depends on the parent setting
            // OnLearnMoreAction.
            OnLearnMoreAction?.Invoke();
        }

        private string DetermineValuesForShopDevicesButtonAction()
        {
            // Anything other than ELIGIBLE, including a null status, is reported as the BYOD
            // value.
            return _upgradeEligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE ?
                AnalyticsConstants.Values.EarlyUpgrade.DevicePaidInFull : AnalyticsConstants.Values.DevicePaymentPlanTypes.IsByod;
        }
        #endregion
    }
}
