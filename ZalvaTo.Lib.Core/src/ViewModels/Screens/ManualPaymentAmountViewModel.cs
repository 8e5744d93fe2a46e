/*
 * Works out how much the user should pay on the manual payment amount screen, and passes that
 * amount on when the user continues. Start loads the account's activity summary, and also the HGP
 * setting when the CPUC feature flag is on, then asks NC for the amount, balance segment,
 * description text and an analytics standing value. These values are kept in fields. Continue
 * hands the segment and amount to OnContinue, so Start must finish first for them to be
 * meaningful. Cancel shows a confirmation alert that is wired to OnDismiss and OnGoBack, and
 * page-view analytics carry the standing value found during load.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using NC = ZalvaTo.Lib.Core.Utils.AccountBalanceSummaryUtil;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ManualPaymentAmountViewModel : ScreenViewModel
    {       
        private readonly IBillingService _billingService;

        /// <summary>
        /// Index of the cell that starts out selected when the payment options group is built.
        /// </summary>
        const int DEFAULT_CELL_SELECTION = 0;

        private AccountBalanceSummary _accountBalanceSummary;
        /// <summary>
        /// Stays false unless the CPUC flag is on and the billing service reports HGP enabled.
        /// </summary>
        private bool _isHGPEnabled;
        private decimal _paymentAmount;
        private BalanceSegment _balanceSegment;
        private string _paymentStanding;

        private List<BaseSelectableViewModel> _paymentSelectableCells;
        /// <summary>
        /// Assigned only when the CPUC flag is on, and its result is read only under the same flag
        /// check.
        /// </summary>
        private Task<bool> isHGPEnabledTask;
        private readonly List<Task> _manualPaymentAmountVMLoadTasks = new List<Task>();

        private SelectableGroupViewModel _paymentOptionsGroupViewModel;
        public SelectableGroupViewModel PaymentOptionsGroupViewModel
        {
            get => _paymentOptionsGroupViewModel;
            set => SetProperty(ref _paymentOptionsGroupViewModel, value);
        }

        private List<DynamicFontString> _paymentAmountDescription;
        public List<DynamicFontString> PaymentAmountDescription
        {
            get => _paymentAmountDescription;
            set => SetProperty(ref _paymentAmountDescription, value);
        }
        private bool _hasPaymentOptionsGroupViewModel;
        public bool HasPaymentOptionsGroupViewModel
        {
            get => _hasPaymentOptionsGroupViewModel;
            set => SetProperty(ref _hasPaymentOptionsGroupViewModel, value);
        }

        /// <summary>
        /// Receives the balance segment and amount stored by LoadData, or replaced later by
        /// AmountSelectionChanged.
        /// </summary>
        public Action<BalanceSegment, decimal> OnContinue { get; set; }
        public Action OnDismiss { get; set; }

        public Action OnGoBack { get; set; }

        public Action OnLoadCompleted { get; set; }

        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.OTMP.ManualPaymentAmount.PageView;
        protected override (bool isAbandonment, string analyticsEventId, Dictionary<string, dynamic> analyticsValues) AnayticsFeatureAbandonOnNavigatingAway => 
            (true, AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentAbandon, new() { { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay }, { AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.OneTimePayment } });

        public ReactiveCommand<Unit, Unit> ContinueCTA { get; set; }
        public ReactiveCommand<Unit, Unit> CancelCTA { get; set; }

        public string ContinueCTAText { get; set; }
        public string CancelCTAText { get; set; }

        public ManualPaymentAmountViewModel(IBillingService billingService)
        {
            _billingService = billingService;

            ScreenTitle = LocalizedStrings.PaymentProcessing_PaymentAmount;

            ContinueCTAText = LocalizedStrings.Alert_Continue;
            CancelCTAText = LocalizedStrings.Alert_Cancel;
            ContinueCTA = ReactiveCommand.Create(ContinueButtonPressed);
            CancelCTA = ReactiveCommand.Create(CancelButtonPressed);
        }

        #region HELPERS

        /// <summary>
        /// The base start runs to completion before the screen data is requested.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        private async Task LoadData()
        {
            // The load body runs inside HandleLoadData, and the second delegate just returns null.
            await HandleLoadData(async () =>
            {
                // The summary request starts before anything is awaited, so it can run at the same
                // time as the HGP request.
                var activitySummaryTask = _billingService.GetActivitySummary();

                if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.CPUC))
                {
                    isHGPEnabledTask = _billingService.IsHGPEnabled();
                }

                _manualPaymentAmountVMLoadTasks.SetupTasks(new List<Task>() { activitySummaryTask, isHGPEnabledTask });
                await Task.WhenAll(_manualPaymentAmountVMLoadTasks);

                if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.CPUC))
                {
                    // Read only after the awaited WhenAll, and only when the flag check created
                    // the task.
                    _isHGPEnabled = isHGPEnabledTask.Result;
                }
                _accountBalanceSummary = activitySummaryTask.Result.AccountBalanceSummary;

                // NC derives all four screen values from the summary and the HGP setting, and the
                // HGP setting is false whenever the flag is off.
                AccountBalanceSummaryOptions summaryResult = NC.GetPaymentAmountAndDescription(_accountBalanceSummary, _isHGPEnabled);
                PaymentAmountDescription = summaryResult.PaymentAmountDescription;
                _paymentAmount = summaryResult.PaymentAmount;
                _balanceSegment = summaryResult.BalanceSegment;
                _paymentStanding = summaryResult.PaymentStatusAnalyticsValue;
                HasPaymentOptionsGroupViewModel = false;
                if (HasPaymentOptionsGroupViewModel)
                {
                    // The single cell's label joins the localized total text with the unpaid
                    // balance formatted with a dollar sign. Its amount is that unpaid balance,
                    // which is null when the summary is null.
                    _paymentSelectableCells = new List<BaseSelectableViewModel>()
                     {
                            new PaymentSelectableViewModel(
                                $"{LocalizedStrings.OneTimeManualPayment_Total_Amount} {_accountBalanceSummary?.Unpaid.ToAmountWithDollarSignString()}",
                                _accountBalanceSummary?.Unpaid)
                     };
                    PaymentOptionsGroupViewModel = new SelectableGroupViewModel(_paymentSelectableCells, DEFAULT_CELL_SELECTION);
                    // Selecting a different cell overwrites _paymentAmount through
                    // AmountSelectionChanged.
                    PaymentOptionsGroupViewModel.OnSelectionChanged = AmountSelectionChanged;
                }
                // Raised only after every screen value has been set.
                OnLoadCompleted?.Invoke();
            }, () => null);
        }

        public override void TrackScreenInitialization()
        {
            // _paymentStanding is still null if this runs before LoadData has assigned it.
            var initDictionary = new Dictionary<string, dynamic>()
            {
                { AnalyticsVariables.Common.RenderingStatus, AnalyticsValues.RenderingStatus.NoRender },
                { AnalyticsVariables.Common.PageViewAdditionalInfo, _paymentStanding }
            };
            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, initDictionary);

            // Screens whose data is all preloaded report rendering straight away, because no load
            // will follow to trigger it.
            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered();
            }
        }
        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, dynamic> values = null)
        {
            var renderingStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsValues.RenderingStatus.Complete;
            // A caller's dictionary that already holds either key makes Add throw, since
            // Dictionary.Add rejects duplicate keys.
            values ??= new Dictionary<string, dynamic>();
            values.Add(AnalyticsVariables.Common.RenderingStatus, renderingStatus);
            values.Add(AnalyticsVariables.Common.PageViewAdditionalInfo, _paymentStanding);
            AnalyticsManager?.Track(this.InitializedAnalyticsId, values);
        }

        #endregion

        #region ACTIONS

        private void ContinueButtonPressed()
        {
            Dictionary<string, dynamic> contDict = new() { { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay }, { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.OneTimePayment } };
            // The navigation callback runs before the continue action is tracked.
            OnContinue?.Invoke(_balanceSegment, _paymentAmount);
            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.ContinueButtonAction, contDict);
        }

        
        private void CancelButtonPressed()
        {
            Dictionary<string, dynamic> cancContext = new() { { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay }, { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.OneTimePayment } };
            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.GenericCancelAction, cancContext);
            // The alert options receive the analytics manager and both navigation callbacks, so
            // the alert's choices decide whether to dismiss or go back.
            AlertHandler?.ShowAlert(OTMPFlowAlertUtil.OTMPFlowCancelAlertOptions(AnalyticsManager, OnDismiss, OnGoBack));
            AnalyticsManager?.Track(AnalyticsEvents.OTMP.ModalViewCancelPayment);
        }

        private void AmountSelectionChanged(int index)
        {
            // The index comes from the selection group and must fall within
            // _paymentSelectableCells, or the list indexer throws.
            _paymentAmount = ((PaymentSelectableViewModel)_paymentSelectableCells[index]).PaymentAmount;
        }

        #endregion
    }
}
