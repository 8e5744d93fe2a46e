/*
 * Loads the current bill statement and the auto-pay payment method together when the screen
 * starts, then builds an AutoPayDetailsViewModel from the statement's debit date and that method.
 * Loading goes through the base HandleLoadData with a second callback that builds render analytics
 * from the same two fields the loader fills. The services come from the dependency container as
 * field initializers. A command opens the configured manage-auto-pay address in a native web view
 * and tracks that action. The screen also lists payment-method updates among its cache refresh
 * types.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    [Obsolete("This class should not be used and can be discarded.")]
    public class AutoPayViewModel : ScreenViewModel
    {
        #region Local Variables
        readonly IConfigurationManager _configurationManager = DependencyContainer.Get<IConfigurationManager>();
        readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        readonly IMobilePaymentMethodService _mobilePaymentMethodService = DependencyContainer.Get<IMobilePaymentMethodService>();

        #endregion
        public AutoPayViewModel()
        {
            ScreenTitle = LocalizedStrings.AutoPay_Title;
            EditPaymentButtonText = LocalizedStrings.AutoPay_EditPaymentMethod;
            PaymentMethodText = LocalizedStrings.AutoPay_PaymentMethod;
            EditPaymentMethodCommand = ReactiveCommand.Create(OnEditPaymentMethod);
        }

        #region Analytics
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.BillingManageAutoPay.PageView;

        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>
        {
            CacheRefreshType.PaymentMethodsUpdate
        };
        #endregion

        #region Data Loading
        /// <summary>
        /// The base start finishes before this screen's data loading begins.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        BillStatement _billStatement;
        PaymentMethodDTO _autoPaymentMethod;

        async Task LoadData()
        {
            // Both requests are started before either is awaited, so they run concurrently. Once
            // WhenAll returns, both tasks are complete and reading Result does not block. If
            // either request faults, WhenAll throws before any field or the details model is
            // assigned.
            async Task AwaitLoadData()
            {
                var billStatementTask = _billingService.GetCurrentBillStatement();
                var autoPaymentMethodTask = _mobilePaymentMethodService.GetAutoPaymentMethod();

                await Task.WhenAll(billStatementTask, autoPaymentMethodTask);

                _billStatement = billStatementTask.Result;
                _autoPaymentMethod = autoPaymentMethodTask.Result;
                AutoPayDetailsViewModel = new AutoPayDetailsViewModel(_billStatement.DebitDate, _autoPaymentMethod);
            }

            // Reads the fields assigned in AwaitLoadData, so it is passed as a delegate and only
            // yields loaded values when called after that loader has run.
            Dictionary<string, object> CreateRenderAnalyticsData() =>
                BillStatementUtil.CreateAutoPayAnalyticsData(_billStatement, _autoPaymentMethod);

            await HandleLoadData(AwaitLoadData, CreateRenderAnalyticsData);
        }

        // Backing fields
        AutoPayDetailsViewModel _autoPayDetailsViewModel;
        public AutoPayDetailsViewModel AutoPayDetailsViewModel
        {
            get => _autoPayDetailsViewModel;
            set => SetProperty(ref _autoPayDetailsViewModel, value);
        }
        #endregion

        public Action OnEditPaymentMethodDismissed { get; set; }

        #region EditPaymentMethodFlow
        public ReactiveCommand<Unit, Unit> EditPaymentMethodCommand { get; set; }
        public string EditPaymentButtonText { get; set; }
        public string PaymentMethodText { get; set; }

        /// <summary>
        /// WebHandler and AnalyticsManager are null-conditional. When either is unset, that step is
        /// skipped and the other still runs.
        /// </summary>
        void OnEditPaymentMethod()
        {
            WebHandler?.ShowNativeWebViewController(_configurationManager.ManageAutoPayUrl);
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.BillingManageAutoPay.EditPayMethodAction);
        }
        #endregion
    }
}
