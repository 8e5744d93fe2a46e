/*
 * Turns a banner alert's options into a dismissible banner with an optional link and an optional
 * button. A banner is built through NewInstance, which resolves the instance from the dependency
 * container and copies the options into display properties and two commands. Either command
 * records analytics and then calls DismissBanner. DismissBanner marks the alert category as
 * dismissed for the current sign-in session through the alert manager. It then waits, hides the
 * banner and notifies the owner through OnDismissBanner. The button path also passes the category
 * and the stored auto-payment method to the OnCTA callback.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class BannerViewModel : BaseViewModel
    {
        private readonly IBannerAlertManager _bannerAlertManager;
        private BannerAlertOptions _bannerAlertOptions;
        private PaymentMethodDTO _autoPaymentMethod;

        /// <summary>
        /// Public field set by the owner; it is invoked from the button command only when HasButton
        /// is true.
        /// </summary>
        public Action<BannerAlertCategoryType, PaymentMethodDTO> OnCTA;

        /// <summary>
        /// Null options are tolerated here: text properties become null, severity falls back to
        /// Info, and both HasButton and HasCTA become false.
        /// </summary>
        public static BannerViewModel NewInstance(CompositeDisposable disposables, BannerAlertOptions bannerAlertOptions, PaymentMethodDTO autopaymentMethod = null)
        {
            // The container builds the instance through the constructor, which supplies the banner
            // alert manager; the rest of the setup happens afterwards on that instance.
            var viewModel = DependencyContainer.Get<BannerViewModel>();
            viewModel.InheritedParentDisposables = disposables;

            viewModel._bannerAlertOptions = bannerAlertOptions;
            viewModel._autoPaymentMethod = autopaymentMethod;

            viewModel.Title = bannerAlertOptions?.Title;
            viewModel.Message = bannerAlertOptions?.Message;
            viewModel.BannerImageName = BannerAlertUtil.DetermineBannerAlertImageName(bannerAlertOptions);
            viewModel.Severity = bannerAlertOptions?.Severity ?? BannerSeverityType.Info;
            viewModel.IsVisible = true;

            viewModel.CTALinkText = bannerAlertOptions?.CTALinkText;
            viewModel.LinkCommand = ReactiveCommand.Create(viewModel.OnLinkClicked);

            viewModel.CTAButtonText = bannerAlertOptions?.CTAButtonText;
            viewModel.ButtonCommand = ReactiveCommand.Create(viewModel.OnButtonClicked);

            viewModel.BannerAccessibilityText = $"{LocalizedStrings.Accessibility_BannerAlert}, {bannerAlertOptions?.Title} {bannerAlertOptions?.Message}";
            // A button is shown only when the button text is non-empty, while the link depends on
            // the URL and not on the link text.
            viewModel.HasButton = bannerAlertOptions?.CTAButtonText.IsNotNullOrEmpty() ?? false;
            viewModel.HasCTA = bannerAlertOptions?.Url.IsNotNullOrEmpty() ?? false;

            viewModel.ButtonChevronImage = "ki_chevron_right";

            // Always true here, so every dismissal waits 2.5 seconds before the banner is hidden.
            viewModel.UseThreadSleep = true;

            return viewModel;
        }

        public BannerViewModel(IBannerAlertManager bannerAlertManager)
        {
            _bannerAlertManager = bannerAlertManager;
        }

        public bool HasButton { get; set; }

        public bool HasCTA { get; set; }

        public bool UseThreadSleep { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string BannerAccessibilityText { get; set; }

        public string CTALinkText { get; set; }

        public string CTALinkAccessibilityText { get; set; }

        public string CTAButtonText { get; set; }

        public string BannerImageName { get; set; }

        public string ButtonChevronImage { get; set; }

        public Action OnDismissBanner { get; set; }

        public BannerSeverityType Severity { get; set; }

        public BannerAlertCategoryType BannerAlertCategoryType => _bannerAlertOptions.Category;

        public ReactiveCommand<Unit, Task> LinkCommand { get; set; }

        public ReactiveCommand<Unit, Task> ButtonCommand { get; set; }

        private bool _isVisible;

        public bool IsVisible
            {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
            }

        /// <summary>
        /// Opens the options URL in the native web view, tracks the link event with the
        /// edit-payment-method element value, then dismisses the banner.
        /// </summary>
        private async Task OnLinkClicked()
        {
            var currentAnalyticsPageLinkVariables = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.Banner.CurrPageElemStdName, AnalyticsConstants.Values.Banner.EditPaymentMethod }
            };

            WebHandler?.ShowNativeWebViewController(_bannerAlertOptions?.Url);
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Banner.GenericBannerLinkAction, currentAnalyticsPageLinkVariables);

            await DismissBanner();
        }

        /// <summary>
        /// The PastDueAndPaymentMethodExpired category sends the alert-banner section variable with
        /// the CTA event. Every other category sends its own category name as the element value.
        /// </summary>
        private async Task OnButtonClicked()
        {
            var currentAnalyticsPageButtonVariables = new Dictionary<string, object>
            {
                { AnalyticsConstantsFile.AnalyticsVariables.Common.CurrentPageSectionName, AnalyticsConstantsFile.AnalyticsValues.OTMPMethodErrors.AlertBanner }
            };

            var currentAnalyticsPageCtaVariables = new Dictionary<string, object>
            {
                { AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStrValue, _bannerAlertOptions.Category.ToString() }
            };

            AnalyticsManager?.Track(_bannerAlertOptions.CTAAnalyticsEvent, _bannerAlertOptions.Category == BannerAlertCategoryType.PastDueAndPaymentMethodExpired ? currentAnalyticsPageButtonVariables : currentAnalyticsPageCtaVariables);

            // The optional feature-start event is tracked only when its name is non-empty.
            if (!string.IsNullOrEmpty(_bannerAlertOptions.CTAAnalyticsFeatureStartEvent))
            {
                AnalyticsManager?.Track(_bannerAlertOptions.CTAAnalyticsFeatureStartEvent, null);
            }

            if (HasButton)
            {
                OnCTA?.Invoke(_bannerAlertOptions.Category, _autoPaymentMethod);
            }

            await DismissBanner();
        }

        /// <summary>
        /// The dismissal is recorded first, so the alert is suppressed for the session even before
        /// the 2.5 second delay ends.
        /// </summary>
        private async Task DismissBanner()
        {
            _bannerAlertManager?.DismissForThisSignInSession(_bannerAlertOptions.Category);

            if (UseThreadSleep)
            {
                await Task.Delay(2500);
            }

            // The banner is hidden before OnDismissBanner runs, so the callback already sees
            // IsVisible as false.
            IsVisible = false;

            OnDismissBanner?.Invoke();
        }
    }
}
