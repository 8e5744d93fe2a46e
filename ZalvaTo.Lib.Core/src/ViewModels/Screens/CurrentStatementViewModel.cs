/*
 * Builds the current-cycle bill screen. It loads the current bill statement and the activity
 * summary in parallel, then derives the bill summary, the credits flag, the credits section and
 * the balance view from them. It also coordinates expandable sections: expanding credits hands its
 * line items to the view through OnDisplayCredits and collapses the account lines under other
 * charges. Expanding anything handled by the base class collapses credits. Collapsing credits
 * clears the display by passing null. Expand and collapse events are tracked, and automatic
 * collapses are tracked under a separate event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;


namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class CurrentStatementViewModel : StatementViewModel, IExpandableHandler
    {
        /// <summary>
        /// Built during GetBillStatement and handed unchanged to OnDisplayCredits each time the
        /// credits section expands.
        /// </summary>
        private List<BillingLineItemViewModel> _creditChargesBillingLineItemsViewModels;
        private bool _hasCredits;
        private CurrentBillViewModel _currentBillViewModel;
        private ExpandableViewModel _creditsExpandableViewModel;

        /// <summary>
        /// The cache refresh types this statement screen lists for the base class: plan change,
        /// nickname change, add-a-line and payment-method updates.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>
            {CacheRefreshType.PlanChange, CacheRefreshType.NicknameChange, CacheRefreshType.AddALine, CacheRefreshType.PaymentMethodsUpdate};

        public CurrentStatementViewModel(IBillingService billingService, IPlanService planService, IMobilePaymentMethodService mobilePaymentMethodService) :
            base(billingService, planService, mobilePaymentMethodService)
        {
            ScreenTitle = LocalizedStrings.NavTitle_CurrentCycle;
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.BillStatement.PageView;
        protected override string AnalyticsSelectActionEventMobileOnlyChargesHelp => AnalyticsConstants.EventNames.BillHistoryStatement.SelectPreviousBillMobileOnlyChargeHelpAction;

        protected override string AnalyticsSelectActionEventExpand => AnalyticsConstants.EventNames.Billing.BillingExpandAction;
        protected override string AnalyticsSelectActionEventCollapse => AnalyticsConstants.EventNames.Billing.BillingCollapseAction;
        protected override string AnalyticsSelectActionEventAutoCollapse => AnalyticsConstants.EventNames.Billing.BillingAutoCollapseAction;

        public Action<List<BillingLineItemViewModel>> OnDisplayCredits { get; set; }
        public bool HasCredits { get => _hasCredits; set => SetProperty(ref _hasCredits, value); }
        public CurrentBillViewModel CurrentBillViewModel { get => _currentBillViewModel; set => SetProperty(ref _currentBillViewModel, value); }
        public ExpandableViewModel CreditsExpandableViewModel { get => _creditsExpandableViewModel; set => SetProperty(ref _creditsExpandableViewModel, value); }

        protected override async Task<BillStatement> GetBillStatement()
        {
            // Both fetches start before either is awaited, so they run at the same time. The steps
            // below read ActivitySummary and BillStatement, so they must wait for both.
            Task getCurrentBillSummaryTask = GetCurrentBillSummary();
            Task getAutoPaymentMethodTask = GetAutoPaymentMethod();

            await Task.WhenAll(getCurrentBillSummaryTask, getAutoPaymentMethodTask);

            CurrentBillViewModel = new CurrentBillViewModel(ActivitySummary, true);

            bool hasBillStatementCreditAggregations = BillStatementUtil.BillStatementContainsCreditAggregations(BillStatement);
            // HasCredits is true when credit aggregations are present. Otherwise it falls back to
            // the plain credits check.
            HasCredits = hasBillStatementCreditAggregations ? BillStatementUtil.BillStatementContainsCreditAggregations(BillStatement) : BillStatementUtil.BillStatementContainsCredits(BillStatement);
            CreditsExpandableViewModel = SetupCreditsExpandableViewModel(HasCredits, this);
            // Must run after CreditsExpandableViewModel is set up, since expanding that section
            // later displays this list.
            _creditChargesBillingLineItemsViewModels = SetupCreditCharges();
            // The finalized flag and its negation are passed side by side. The fifth argument is
            // true only when the statement version is 4.
            PaymentBalanceViewModel = new PaymentBalanceViewModel(BillStatement.Balance, IsFinalizedStatement, !IsFinalizedStatement, true,
                BillStatement.StatementVersion == 4, false, false);

            return BillStatement;
        }

        /// <summary>
        /// Despite the method's name, this fills ActivitySummary, which the CurrentBillViewModel
        /// constructor reads.
        /// </summary>
        private async Task GetAutoPaymentMethod()
        {
            ActivitySummary = await BillingService.GetActivitySummary();
        }

        private async Task GetCurrentBillSummary()
        {
            BillStatement = await BillingService.GetCurrentBillStatement();
        }

        protected override Func<Dictionary<string, object>> CreateRenderedAnalyticsData()
        {  
            // Returns a local function instead of a dictionary, so the analytics data is built
            // from BillStatement at the moment the caller invokes it.
            Dictionary<string, object> CreateAnalyticsData()
            {
                return BillStatementUtil.CurrentStatemenCreateBillStatementAnalyticsData(BillStatement);
            }

            return CreateAnalyticsData;
        }

        public override void OnExpanded(BaseViewModel callingViewModel)
        {
            base.OnExpanded(callingViewModel);
            // Collapses the credits section whenever any section handled by the base class
            // expands, so the two never stay open together.
            CreditsExpandableViewModel?.CollapseIfExpanded();
        }

        public void OnExpanded(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            if (callingViewModel == CreditsExpandableViewModel)
            {
                if (isUserInitiated)
                {
                    var parameters = new Dictionary<string, object>(){ { AnalyticsConstants.Variables.Billing.ElementName, AnalyticsConstants.Values.Billing.Statements.Credits } };
                    AnalyticsManager.Track(AnalyticsSelectActionEventExpand, parameters);
                }

                OnDisplayCredits?.Invoke(_creditChargesBillingLineItemsViewModels);
                // Credits and the account lines under other charges are kept mutually exclusive.
                // ToList takes a copy before each line is collapsed.
                BillingOtherChargesViewModel.AccountLineViewModels?.ToList().ForEach(ViewModel => ViewModel.CollapseIfExpanded());
            }
        }

        public void OnCollapsed(ExpandableViewModel callingViewModel, bool isUserInitiated = true)
        {
            if (callingViewModel == CreditsExpandableViewModel)
            {
                if (isUserInitiated)
                {
                    var parameters = new Dictionary<string, object>() { { AnalyticsConstants.Variables.Billing.ElementName, AnalyticsConstants.Values.Billing.Statements.Credits } };
                    AnalyticsManager.Track(AnalyticsSelectActionEventCollapse, parameters);
                }
                else
                {
                    var parameters = new Dictionary<string, object>() { { AnalyticsConstants.Variables.Billing.ElementName, AnalyticsConstants.Values.Billing.Statements.Credits } };
                    AnalyticsManager?.Track(AnalyticsSelectActionEventAutoCollapse, parameters);
                }

                // Passing null tells the view to clear the credit line items that were shown on
                // expand.
                OnDisplayCredits?.Invoke(null);
            }
        }
    }
}
