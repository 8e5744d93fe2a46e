/*
 * Drives the auto-pay payment method section: a heading, a description, a nested
 * PaymentInformationViewModel built from the auto-pay method and statement, and two buttons. The
 * edit command opens the configured manage-auto-pay URL in a native web view, runs the callback
 * passed in and tracks an analytics event. The manage command's button is shown only when the OTMP
 * flag is on at construction. That command tracks the card status and then runs
 * OnManagePaymentButtonClicked, which the owner assigns after construction.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using AnalyticsCommonVars = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsVariables.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PaymentMethodViewModel : BaseViewModel
    {
        #region Private Fields
        private readonly BillStatement _billStatement;
        /// <summary>
        /// Resolved from the container when the object is created, before the constructor body
        /// runs.
        /// </summary>
        private readonly IConfigurationManager _configurationManager = DependencyContainer.Get<IConfigurationManager>();
        /// <summary>
        /// Supplied as the constructor's dismissBannerAndTriggerCacheRefresh argument and run on
        /// every edit click.
        /// </summary>
        private readonly Func<System.Threading.Tasks.Task> _onEditPaymentMethodClicked;
        private readonly PaymentMethodDTO _autoPaymentMethod;
        private PaymentInformationViewModel _paymentInformationViewModel;
        private string _editPaymentButtonText;
        private string _managePaymentButtonText;

        #endregion

        #region Constructor

        public PaymentMethodViewModel(CompositeDisposable compositeDisposables, BillStatement billStatement, PaymentMethodDTO autoPaymentMethod,
            IWebHandler webHandler, Func<System.Threading.Tasks.Task> dismissBannerAndTriggerCacheRefresh)
        {
            InheritedParentDisposables = compositeDisposables;
            _billStatement = billStatement;
            _autoPaymentMethod = autoPaymentMethod;
            WebHandler = webHandler;
            _onEditPaymentMethodClicked = dismissBannerAndTriggerCacheRefresh;

            InheritedParentDisposables = compositeDisposables;

            PaymentMethodTitle = LocalizedStrings.AutoPay_PaymentMethod;
            PaymentMethodDescription = LocalizedStrings.AutoPay_PaymentMethodDescription;
            // A null title makes the nested view model report an empty title, and the default
            // showPaymentStatus keeps the expiry status visible.
            PaymentInformationViewModel = new PaymentInformationViewModel(null, _autoPaymentMethod, _billStatement);
            EditPaymentMethodCommand = ReactiveCommand.Create(OnEditPaymentMethod);

            EditPaymentButtonText = LocalizedStrings.AutoPay_EditPaymentMethod;
            ManagePaymentButtonText = LocalizedStrings.AutoPay_ManagePaymentMethod;
            // Read once here, so a later change to the flag does not show or hide the button.
            ShowManagePaymentButton = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP);
            ManagePaymentMethodCommand = ReactiveCommand.Create(OnManagePaymentMethod);
        }

        /// <summary>
        /// If the owner never assigns this, a manage click only records analytics.
        /// </summary>
        public Action OnManagePaymentButtonClicked { get; set; }

        #endregion

        #region Public Properties

        public bool ShowManagePaymentButton { get; set; }

        public PaymentInformationViewModel PaymentInformationViewModel
        {
            get => _paymentInformationViewModel;
            set => SetProperty(ref _paymentInformationViewModel, value);
        }

        public ReactiveCommand<Unit, Unit> EditPaymentMethodCommand { get; set; }

        public ReactiveCommand<Unit, Unit> ManagePaymentMethodCommand { get; set; }

        public string EditPaymentButtonText
        {
            get => _editPaymentButtonText;
            set => SetProperty(ref _editPaymentButtonText, value);
        }

        public string ManagePaymentButtonText
        {
            get => _managePaymentButtonText;
            set => SetProperty(ref _managePaymentButtonText, value);
        }

        public string PaymentMethodDescription { get; set; }

        public string PaymentMethodTitle { get; set; }

        #endregion

        #region Event Handling

        private void OnEditPaymentMethod()
        {
            WebHandler?.ShowNativeWebViewController(_configurationManager?.ManageAutoPayUrl);
            // The returned Task is not awaited, so the handler returns before the callback's work
            // finishes.
            _onEditPaymentMethodClicked?.Invoke();

            AnalyticsManager?.Track(AnalyticsConstants.EventNames.BillingManageAutoPay.EditPayMethodAction);
        }

        private void OnManagePaymentMethod()
        {
            // The card status computed from the auto-pay method is sent as the page element value,
            // so the event records which card state the user acted from.
            var data = PaymentMethodDTOExtensions.DetermineCardStatus(_autoPaymentMethod).ToString();
            var analyticsDictionary = new System.Collections.Generic.Dictionary<string, object> { { AnalyticsCommonVars.CurrPageElemStrValue, data } };
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction, analyticsDictionary);
            OnManagePaymentButtonClicked?.Invoke();
        }
        #endregion
    }
}
