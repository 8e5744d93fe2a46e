/*
 * Serves as an abstract base for billing statement screens: a subclass supplies the statement
 * through GetBillStatement and may override the analytics event names, the finalized flag and the
 * rendered-analytics data. Start loads the auto-payment method first, then loads the statement and
 * the plan metadata together. It then builds the billing data, other charges and payment details
 * child view models and sets the additional charges and credits flags. The screen is the expand
 * handler for its children, so expanding one section collapses the items of the other. The
 * protected credit helpers read the BillStatement property, which this class never assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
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
    public abstract class StatementViewModel : ScreenViewModel, IExpandedHandler
    {
        #region Properties

        protected IBillingService BillingService { get; private set; }
        protected IPlanService PlanService { get; private set; }
        protected IMobilePaymentMethodService MobilePaymentMethodService { get; private set; }
        /// <summary>
        /// Never assigned in this class; the helpers below read it, while LoadData uses its own
        /// fetched statement instead.
        /// </summary>
        protected BillStatement BillStatement { get; set; }
        protected ActivitySummaryDTO ActivitySummary { get; set; }
        protected PaymentMethodDTO AutoPaymentMethod { get; set; }

        /// <summary>
        /// Passed to the other-charges view model; this class only reads it.
        /// </summary>
        protected int BillingCycleOffset { get; set; }
        protected DateTime StatementDate { get; set; }

        private BillingDataViewModel _billingDataViewModel;
        public BillingDataViewModel BillingDataViewModel
        {
            get => _billingDataViewModel;
            set => SetProperty(ref _billingDataViewModel, value);
        }

        private BillingOtherChargesViewModel _billingOtherChargesViewModel;
        public BillingOtherChargesViewModel BillingOtherChargesViewModel
        {
            get => _billingOtherChargesViewModel;
            set => SetProperty(ref _billingOtherChargesViewModel, value);
        }

        private PaymentBalanceViewModel _paymentBalanceViewModel;
        public PaymentBalanceViewModel PaymentBalanceViewModel
        {
            get => _paymentBalanceViewModel;
            set => SetProperty(ref _paymentBalanceViewModel, value);
        }

        private PaymentDetailsViewModel _paymentDetailsViewModel;
        public PaymentDetailsViewModel PaymentDetailsViewModel
        {
            get => _paymentDetailsViewModel;
            set => SetProperty(ref _paymentDetailsViewModel, value);
        }

        public Action<RecordLogLineInformation, RecordLogActivityType, RecordLogPlanType> OnShowRecordLogs { get; set; }
        public Action<RecordLogLineInformation, MonthlyCharge> OnShowCharges { get; set; }
        public Action<bool> OnAdditionalChargesAndCredits { get; set; }

        /// <summary>
        /// All four default to null and are passed straight to the child view models, so a subclass
        /// overrides them to get tracked actions.
        /// </summary>
        protected virtual string AnalyticsSelectActionEventMobileOnlyChargesHelp => null;
        protected virtual string AnalyticsSelectActionEventExpand => null;
        protected virtual string AnalyticsSelectActionEventCollapse => null;
        protected virtual string AnalyticsSelectActionEventAutoCollapse => null;
        private bool _hasAdditionalCharges;
        public bool HasAdditionalCharges
        {
            get => _hasAdditionalCharges;
            set => SetProperty(ref _hasAdditionalCharges, value);
        }

        private bool _hasAdditionalChargesOrCredits;
        public bool HasAdditionalChargesOrCredits
        {
            get => _hasAdditionalChargesOrCredits;
            set => SetProperty(ref _hasAdditionalChargesOrCredits, value);
        }

        private bool _hasAdditionalChargesAndCredits;
        public bool HasAdditionalChargesAndCredits
        {
            get => _hasAdditionalChargesAndCredits;
            set => SetProperty(ref _hasAdditionalChargesAndCredits, value);
        }

        /// <summary>
        /// Passed to BillingDataViewModel; a subclass overrides it for finalized statements.
        /// </summary>
        protected virtual bool IsFinalizedStatement => false;

        #endregion

        #region Contructor

        protected StatementViewModel(IBillingService billingService, IPlanService planService, IMobilePaymentMethodService mobilePaymentMethodService)
        {
            BillingService = billingService;
            PlanService = planService;
            MobilePaymentMethodService = mobilePaymentMethodService;
        }

        #endregion

        #region Overriden Methods

        public override async Task Start()
        {
            await base.Start();

            await LoadData();
        }

        private async Task LoadData()
        {
            var loadDataFuncAsync = new Func<Task>(async () =>
            {
                // Awaited on its own before the other requests start, because
                // PaymentDetailsViewModel needs it together with the statement.
                AutoPaymentMethod = await MobilePaymentMethodService.GetAutoPaymentMethod();
                Task<BillStatement> billStatementTask = GetBillStatement();

                Task<Dictionary<string, List<PlanType>>> planGroupsTask = PlanService.GetPlanGroups();
                Task<Dictionary<PlanType, string>> plannedGroupCopyTextTask = PlanService.GetAllDistinctPlanGroupedCopyText();
                Task<List<string>> planGroupSortOrder = PlanService.GetPlanGroupSortOrder();

                // After WhenAll completes without error, every task has finished, so the Result
                // reads below do not block.
                await Task.WhenAll(billStatementTask, planGroupsTask, plannedGroupCopyTextTask, planGroupSortOrder);

                BillingDataViewModel = new BillingDataViewModel(
                    billStatementTask.Result,
                    planGroupsTask.Result,
                    plannedGroupCopyTextTask.Result,
                    planGroupSortOrder.Result,
                    IsFinalizedStatement,
                    this,
                    AlertHandler,
                    AnalyticsSelectActionEventMobileOnlyChargesHelp,
                    AnalyticsSelectActionEventExpand,
                    AnalyticsSelectActionEventCollapse,
                    AnalyticsSelectActionEventAutoCollapse);

                BillingOtherChargesViewModel = BillingOtherChargesViewModel.NewInstance(
                    billStatementTask.Result,
                    OnShowRecordLogs,
                    OnShowCharges,
                    this,
                    ScrollHandler,
                    BillingCycleOffset,
                    AnalyticsSelectActionEventExpand,
                    AnalyticsSelectActionEventCollapse,
                    AnalyticsSelectActionEventAutoCollapse);
                PaymentDetailsViewModel = PaymentDetailsViewModel.NewInstance(billStatementTask.Result, AutoPaymentMethod);

                // Example: version 3 with two additional charges gives true; version 4 gives false
                // even with charges; a null or empty list gives false.
                HasAdditionalCharges = billStatementTask.Result.StatementVersion != 4
                    && billStatementTask.Result.AdditionalCharges != null
                    && billStatementTask.Result.AdditionalCharges.Count > 0;
                // Example: with Credits null and HasAdditionalCharges true, OrCredits is true and
                // AndCredits is false.
                HasAdditionalChargesOrCredits = billStatementTask.Result.Credits != null || HasAdditionalCharges;
                HasAdditionalChargesAndCredits = billStatementTask.Result.Credits != null && HasAdditionalCharges;
                // Lets the host adjust its layout once both flags are known.
                OnAdditionalChargesAndCredits?.Invoke(HasAdditionalChargesAndCredits);
            });

            // CreateRenderedAnalyticsData is called here, before loading, and the function it
            // returns, null by default, is handed to HandleLoadData.
            await HandleLoadData(loadDataFuncAsync, CreateRenderedAnalyticsData(), true);
        }

        protected virtual Func<Dictionary<string, object>> CreateRenderedAnalyticsData()
        {
            return null;
        }

        /// <summary>
        /// Expanding the billing data section collapses every account line in other charges, and
        /// expanding other charges collapses every line item key in the billing data. Any other
        /// caller changes nothing.
        /// </summary>
        public virtual void OnExpanded(BaseViewModel callingViewModel)
        {
            if (callingViewModel == BillingDataViewModel)
            {
                foreach (var accountLineViewModel in BillingOtherChargesViewModel.AccountLineViewModels)
                {
                    accountLineViewModel.CollapseIfExpanded();
                }
            }
            else if (callingViewModel == BillingOtherChargesViewModel)
            {
                // ToList copies the entries first because List.ForEach is not defined on a
                // dictionary.
                BillingDataViewModel.LineItemsDictionary.ToList().ForEach(
                    entry =>
                    {
                        entry.Key.CollapseIfExpanded();
                    });
            }
        }

        #endregion

        #region Public Methods

        protected abstract Task<BillStatement> GetBillStatement();

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns null when hasCredits is false. Otherwise, if the statement has credit
        /// aggregations, the row shows the aggregation name and its sum negated: a Sum of 25.00
        /// becomes -25.00 before formatting. Without aggregations it shows the generic credits
        /// title with empty amount text.
        /// </summary>
        protected ExpandableViewModel SetupCreditsExpandableViewModel(bool hasCredits, IExpandableHandler expandableHandler)
        {
            if (hasCredits)
            {
                if (BillStatementUtil.BillStatementContainsCreditAggregations(BillStatement))
                {
                    var aggregation = BillStatementUtil.GetBillStatementCreditAggregation(BillStatement);

                    return new ExpandableViewModel(
                        aggregation.Name,
                        expandableHandler,
                        (-1.00m * aggregation.Sum).ToNegativeAmountWithDollarSignString(),
                        null,
                        null,
                        false,
                        TextColorType.Green);
                }
                else
                {
                    var emptyText = string.Empty;
                    return new ExpandableViewModel(
                        LocalizedStrings.Handling_Of_Credits_Title,
                        expandableHandler,
                        emptyText,
                        null,
                        null,
                        false,
                        TextColorType.Green);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an empty list, never null, when there is no statement or no credits. Credits are
        /// listed in ascending SortOrder as price rows.
        /// </summary>
        protected List<BillingLineItemViewModel> SetupCreditCharges()
        {
            var billingLineItemViewModels = new List<BillingLineItemViewModel>();
            if (BillStatement?.Credits == null)
            {
                return billingLineItemViewModels;
            }

            foreach (var creditCharge in BillStatement.Credits.OrderBy(b => b.SortOrder))
            {
                var billingLineItemViewModel = new BillingLineItemViewModel(
                    BillingLineItemType.PRICE,
                    creditCharge.Description,
                    creditCharge.Amount,
                    creditCharge.Detail);
                billingLineItemViewModels.Add(billingLineItemViewModel);
            }

            return billingLineItemViewModels;
        }

        #endregion
    }
}
