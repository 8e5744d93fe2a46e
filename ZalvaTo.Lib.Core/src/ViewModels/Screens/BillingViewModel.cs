/*
 * Builds the billing screen by loading the current bill, the autopay method, an activity summary
 * and, depending on feature flags, orders and historic statement data, then turning them into
 * child view models and navigation rows. Start checks whether billing is under maintenance and
 * either shows an error alert or runs LoadData. LoadData creates all service tasks in
 * SetupBillingVMLoadTasks, awaits them together, then reads each Result into fields that the later
 * steps share. The OTMP flag picks between two statement sources: a has-any check plus a recent
 * overview, or the full overview list. Row selection raises the public Action callbacks, which the
 * hosting view sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using ZalvaTo.Lib.Core.Extensions;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class BillingViewModel : ScreenViewModel
    {
        /// <summary>
        /// Log tag passed to Logger.Error in the catch blocks below.
        /// </summary>
        private readonly string TAG = typeof(BillingViewModel).Name;

        private readonly IBannerAlertManager _bannerAlertManager = DependencyContainer.Get<IBannerAlertManager>();
        private readonly IConfigurationManager _configurationManager = DependencyContainer.Get<IConfigurationManager>();
        private readonly IDateProvider _dateProvider = DependencyContainer.Get<IDateProvider>();
        private readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        private readonly IMobilePaymentMethodService _mobilePaymentMethodService = DependencyContainer.Get<IMobilePaymentMethodService>();

        /// <summary>
        /// Kept in fields so the same instances can be added to HistoricBillingNavigationViewModels
        /// only when data exists, and checked with Contains on later loads.
        /// </summary>
        private readonly SingleElementViewModel _historicStatementsNavigationViewModel;
        private readonly SingleElementViewModel _ordersNavigationViewModel;

        /// <summary>
        /// Statement opened by the view-statement-details row; set in DetermineHasPaymentStatement
        /// and passed to OnViewPaymentStatement.
        /// </summary>
        private HistoricBillStatementOverview _statementHistoricBillStatementOverview;
        private ActivitySummaryDTO _activitySummary;
        private IList<HistoricBillStatementOverview> _historicStatementsOverviews;
        private IList<OrderSummary> _orders;

        /// <summary>
        /// Service tasks started in SetupBillingVMLoadTasks; LoadData reads their Result only after
        /// awaiting the load list. The orders and statement tasks stay null when their feature flag
        /// sends the code down the other branch.
        /// </summary>
        private Task<BillStatement> _currentBillSummaryTask;
        private Task<PaymentMethodDTO> _autoPaymentMethodTask;
        private Task<IList<HistoricBillStatementOverview>> _historicStatementsTask;
        private Task<ActivitySummaryDTO> _activitySummaryTask;
        private Task<IList<OrderSummary>> _ordersTask;
        private Task<bool> _hasHistoricStatementsTask;
        private Task<HistoricBillStatementOverview> _recentHistoricStatementsTask;

        /// <summary>
        /// Reused on every load; SetupTasks is handed a new list that can contain null entries for
        /// tasks not started under the current flags.
        /// </summary>
        private List<Task> _billingVMLoadTasks = new List<Task>();

        private bool _hasEditAutoPayNavigationView;
        private bool _hasBillingNextPayment;
        private bool _hasPaymentStatement;

        private AddNextPaymentViewModel _addNextPaymentViewModel;
        private PastDuePaymentViewModel _pastDuePaymentViewModel;
        private CurrentBillViewModel _currentBillViewModel;
        private PaymentMethodViewModel _paymentMethodViewModel;

        private BillStatement _billStatement;
        private PaymentMethodDTO _autoPaymentMethod;

        private bool _hasHistoricNavigationViewModels;
        private bool _hasPastDue;

        /// <summary>
        /// Cache refresh kinds this screen registers with the base class; PaymentMethodsUpdate is
        /// also the kind raised by DismissBannerAndTriggerCacheRefresh.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>()
        {
            CacheRefreshType.PlanChange,
            CacheRefreshType.AddALine,
            CacheRefreshType.PaymentMethodsUpdate,
            CacheRefreshType.OTMPPaymentSuccessful
        };

        /// <summary>
        /// Creates the fixed navigation rows and wires each selection to a private handler that
        /// tracks analytics and raises the matching callback.
        /// </summary>
        public BillingViewModel()
        {
            ScreenTitle = LocalizedStrings.NavTitle_Billing;

            // Setup navigation views
            ViewStatementDetailsViewModel = new SingleElementViewModel(LocalizedStrings.NavTitle_ViewStatementDetails, FontAwesomeIcon.AngleRight, true, true, false, false, "")
                {OnElementSelected = ViewPaymentStatement};
            CurrentCycleViewModel = new SingleElementViewModel(LocalizedStrings.NavTitle_ViewCurrentCycle, FontAwesomeIcon.AngleRight, true, true, false, false, "")
                {OnElementSelected = ViewCurrentBill};
            EditAutoPayViewModel = new SingleElementViewModel(LocalizedStrings.NavTitle_EditPaymentMethod, FontAwesomeIcon.AngleRight, false, true, false, false, "")
                {OnElementSelected = ViewManageAutopay};
            // Starts empty; LoadData appends the statements and orders rows when their data is
            // present.
            HistoricBillingNavigationViewModels = new List<SingleElementViewModel>();
            _historicStatementsNavigationViewModel = new SingleElementViewModel(LocalizedStrings.NavTitle_ViewStatements, FontAwesomeIcon.AngleRight, true, false, false, false, "")
                {OnElementSelected = ViewBillStatements};
            _ordersNavigationViewModel = new SingleElementViewModel(LocalizedStrings.NavTitle_ViewPastOrders, FontAwesomeIcon.AngleRight, false, true, false, false, "")
                {OnElementSelected = ViewOrders};
        }

        public override bool PullToRefreshEnabled => true;

        protected override string InitializedAnalyticsId =>
            AnalyticsConstants.EventNames.Billing.PageView;

        /// <summary>
        /// Loads data only when the billing page is not listed under maintenance; otherwise it
        /// shows the maintenance title and message as a page error and leaves every loaded field
        /// unset.
        /// </summary>
        public override async Task Start()
        {
            await base.Start();

            // AccountManager may be null here, in which case null is passed on as the maintenance
            // list.
            PagesUnderMaintenance pagesUnderMaintenance = PageLoadUtil.DetermineIfPageIsUnderMaintenance(MaintenancePageKey.Billing, AccountManager?.PagesUnderMaintenance);

            if (pagesUnderMaintenance == null)
            {
                await LoadData();
            }
            else
            {
                OnPageErrorAlert(
                    pagesUnderMaintenance.Title,
                    pagesUnderMaintenance.Message,
                    AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection_billing,
                    PageLoadErrorType.maintenancePage
                );
            }
        }

        public string HistoricalNavigationHeader => LocalizedStrings.Billing_HistoryHeader;
        /// <summary>
        /// Callbacks set by the hosting view; each is invoked with ?. so an unset one is skipped.
        /// </summary>
        public Action OnViewCurrentBill { get; set; }
        public Action OnManageAutoPay { get; set; }
        /// <summary>
        /// Receives the OTMP flag value at the moment the statements row is selected.
        /// </summary>
        public Action<bool> OnViewStatements { get; set; }
        public Action OnViewOrders { get; set; }
        public Action OnDataLoaded { get; set; }
        public Action<HistoricBillStatementOverview> OnViewPaymentStatement { get; set; }

        public bool HasEditAutoPayNavigationView
        {
            get => _hasEditAutoPayNavigationView;
            set => SetProperty(ref _hasEditAutoPayNavigationView, value);
        }

        public bool HasBillingNextPayment
        {
            get => _hasBillingNextPayment;
            set => SetProperty(ref _hasBillingNextPayment, value);
        }

        public bool HasPaymentStatement
        {
            get => _hasPaymentStatement;
            set => SetProperty(ref _hasPaymentStatement, value);
        }

        public AddNextPaymentViewModel AddNextPaymentViewModel
        {
            get => _addNextPaymentViewModel;
            set => SetProperty(ref _addNextPaymentViewModel, value);
        }

        public PastDuePaymentViewModel PastDuePaymentViewModel
        {
            get => _pastDuePaymentViewModel;
            set => SetProperty(ref _pastDuePaymentViewModel, value);
        }

        public CurrentBillViewModel CurrentBillViewModel
        {
            get => _currentBillViewModel;
            set => SetProperty(ref _currentBillViewModel, value);
        }

        public PaymentMethodViewModel PaymentMethodViewModel
        {
            get => _paymentMethodViewModel;
            set => SetProperty(ref _paymentMethodViewModel, value);
        }

        /// <summary>
        /// Setting the bill or autopay method also raises a change for PaymentMethodViewModel so
        /// bindings on it re-read after either input changes.
        /// </summary>
        private BillStatement BillStatement
        {
            get => _billStatement;
            set
            {
                SetProperty(ref _billStatement, value);
                NotifyPropertyChanged(nameof(PaymentMethodViewModel));
            }
        }

        private PaymentMethodDTO AutoPaymentMethod
        {
            get => _autoPaymentMethod;
            set
            {
                SetProperty(ref _autoPaymentMethod, value);
                NotifyPropertyChanged(nameof(PaymentMethodViewModel));
            }
        }

        public bool HasHistoricNavigationViewModels
        {
            get => _hasHistoricNavigationViewModels;
            set => SetProperty(ref _hasHistoricNavigationViewModels, value);
        }

        public bool HasPastDue
        {
            get => _hasPastDue;
            set => SetProperty(ref _hasPastDue, value);
        }

        public SingleElementViewModel ViewStatementDetailsViewModel { get; }
        public SingleElementViewModel CurrentCycleViewModel { get; }
        public SingleElementViewModel EditAutoPayViewModel { get; }
        public IList<SingleElementViewModel> HistoricBillingNavigationViewModels { get; set; }

        public void AnalyticsTrackViewCurrentBill()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.SelectCurrentBillAction);
        }

        public void AnalyticsTrackViewBillStatements()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.SelectStatementsAction);
        }

        public void AnalyticsTrackViewOrders()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Billing.SelectOrdersAction);
        }

        public void TrackManageAutopay()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.Billing.SelectManageAutopayAction);
        }

        /// <summary>
        /// The work runs inside HandleLoadData together with a second delegate that builds bill
        /// analytics data from BillStatement and today's date.
        /// </summary>
        private async Task LoadData()
        {
            await HandleLoadData(
                async () =>
                {
                    // Tasks must be created before WhenAll, and WhenAll must finish before any
                    // Result below is read.
                    SetupBillingVMLoadTasks();
                    await Task.WhenAll(_billingVMLoadTasks);

                    BillStatement = _currentBillSummaryTask.Result;
                    AutoPaymentMethod = _autoPaymentMethodTask.Result;
                    _activitySummary = _activitySummaryTask.Result;

                    // Null when OTMP was on during setup, since the deprecated overview call is
                    // made only with the flag off.
                    if (_historicStatementsTask != null)
                    {
                        _historicStatementsOverviews = _historicStatementsTask.Result;
                    }

                    if (_ordersTask != null)
                    {
                        _orders = _ordersTask.Result;
                    }

                    // Must run after _activitySummary and _historicStatementsOverviews are
                    // assigned, because the non-OTMP path searches the overview list using the
                    // activity summary.
                    HasPaymentStatement = DetermineHasPaymentStatement();

                    // Reads _activitySummary and _autoPaymentMethod, so it also depends on the
                    // assignments above.
                    SetupNextOrPastDuePaymentViewModel();
                    CurrentBillViewModel = new CurrentBillViewModel(_activitySummary);

                    // Create historic statements navigation views
                    bool isHistoricStatementOverviewsAvailable = false;

                    // With OTMP off, availability is a non-empty overview list; a null list makes
                    // the comparison false. With OTMP on, it is the result of the
                    // has-any-historical-statements call.
                    if (!DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP))
                    {
                        isHistoricStatementOverviewsAvailable = _historicStatementsOverviews?.Count > 0;
                    }
                    else
                    {
                        isHistoricStatementOverviewsAvailable = _hasHistoricStatementsTask.Result;
                    }

                    // Contains keeps a second load, such as pull to refresh, from adding the same
                    // row twice.
                    if (isHistoricStatementOverviewsAvailable && !HistoricBillingNavigationViewModels.Contains(_historicStatementsNavigationViewModel))
                    {
                        HistoricBillingNavigationViewModels?.Add(_historicStatementsNavigationViewModel);
                    }

                    // Create orders navigation view
                    if (_orders != null && _orders.Count > 0 && !HistoricBillingNavigationViewModels.Contains(_ordersNavigationViewModel))
                    {
                        HistoricBillingNavigationViewModels?.Add(_ordersNavigationViewModel);
                    }

                    // The |= means once rows have been shown the flag stays true on later loads,
                    // even if they find none.
                    HasHistoricNavigationViewModels |= HistoricBillingNavigationViewModels?.Count > 0;

                    // Rebuilt on each load with the latest bill and autopay method;
                    // DismissBannerAndTriggerCacheRefresh is passed in as the callback it can run.
                    PaymentMethodViewModel = new PaymentMethodViewModel(LocalDisposables, BillStatement, AutoPaymentMethod, WebHandler, DismissBannerAndTriggerCacheRefresh);

                    // Raised last, after every property above has been assigned.
                    OnDataLoaded?.Invoke();
                },
                () => BillStatementUtil.CreateBillStatementAnalyticsData(BillStatement, _dateProvider.Today),
                true
            );
        }

        [Obsolete("DismissBannerAndTriggerCacheRefresh has been deprecated.")]
        private async Task DismissBannerAndTriggerCacheRefresh()
        {
            // Dismisses, for this sign-in session, the banner category derived from the autopay
            // method, the config manager and the HGP flag, which defaults to false when no
            // activity summary is loaded.
            _bannerAlertManager?.DismissForThisSignInSession(BannerAlertUtil.DetermineBannerAlertCategoryType(AutoPaymentMethod, null, DynamicConfigManager, null, _activitySummary?.HgpEnabled ?? false));
            // Waits one second before raising the PaymentMethodsUpdate refresh.
            await Task.Delay(1000);
            TriggerCacheRefresh(CacheRefreshType.PaymentMethodsUpdate);
        }

        private void ViewCurrentBill()
        {
            AnalyticsTrackViewCurrentBill();
            OnViewCurrentBill?.Invoke();
        }

        private void ViewBillStatements()
        {
            AnalyticsTrackViewBillStatements();
            OnViewStatements?.Invoke(DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP));
        }

        private void ViewManageAutopay()
        {
            TrackManageAutopay();
            OnManageAutoPay?.Invoke();
        }

        private void ViewOrders()
        {
            AnalyticsTrackViewOrders();
            OnViewOrders?.Invoke();
        }

        /// <summary>
        /// Passes the overview found by DetermineHasPaymentStatement, which can be null if none was
        /// found.
        /// </summary>
        private void ViewPaymentStatement()
        {
            OnViewPaymentStatement?.Invoke(_statementHistoricBillStatementOverview);
        }

        /// <summary>
        /// Returns true when a statement overview is chosen for the details row. With OTMP on it is
        /// the recent-overview result; otherwise it is the overview whose StatementId equals the
        /// next payment's PriorStatementId, looked up only when that id is non-empty and the next
        /// payment is visible. Any exception, including First finding no match
        /// (InvalidOperationException), is logged and yields false.
        /// </summary>
        private bool DetermineHasPaymentStatement()
        {
            try
            {
                bool isOTMPEnabled = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP);

                if (isOTMPEnabled)
                {
                    _statementHistoricBillStatementOverview = _recentHistoricStatementsTask.Result;
                }
                else if (_activitySummary != null && _activitySummary.NextPayment != null &&
                    !string.IsNullOrEmpty(_activitySummary.NextPayment.PriorStatementId) &&
                    _activitySummary.NextPayment.Visible)
                {
                    // When the conditions above fail, the field keeps whatever value a previous
                    // load stored.
                    _statementHistoricBillStatementOverview = _historicStatementsOverviews
                        .First(historicStatementsOverview =>
                            historicStatementsOverview.StatementId == _activitySummary.NextPayment.PriorStatementId);
                }

                return _statementHistoricBillStatementOverview == null ? false : true;
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "DetermineHasPaymentStatement failed: ", ex);
                return false;
            }
        }

        /// <summary>
        /// Shows at most one payment card. Both flags are reset first so a reload cannot leave an
        /// old card visible. Example: OTMP on and Unpaid 25 sets HasPastDue and returns at once;
        /// Unpaid 0 or OTMP off moves on to the next-payment checks.
        /// </summary>
        private void SetupNextOrPastDuePaymentViewModel()
        {
            HasPastDue = false;
            HasBillingNextPayment = false;

            // Past Due
            if (_activitySummary?.AccountBalanceSummary?.Unpaid != null)
            {
                // Unpaid is known to be non-null here, so this is a plain greater-than-zero test.
                bool isPastDueFlagEnabled = _activitySummary?.AccountBalanceSummary?.Unpaid > 0;

                HasPastDue = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP) && isPastDueFlagEnabled;

                if (HasPastDue)
                {
                    PastDuePaymentViewModel =
                        PastDuePaymentViewModel.NewInstance(LocalDisposables, _activitySummary?.AccountBalanceSummary, _autoPaymentMethod, _activitySummary.HgpEnabled);
                    // Returning here skips the next-payment card entirely while the account is
                    // past due.
                    return;
                }
            }

            // Next Payment
            // Hide next payment card when nothing is owed
            if (_activitySummary?.NextPayment != null &&
                DynamicConfigManager.GetFeatureFlag(FeatureFlagType.HideNextPaymentCard) &&
                _activitySummary.NextPayment.Visible &&
                _activitySummary?.AccountBalanceSummary?.TotalBalance == 0)
            {
                return;
            }

            if (_activitySummary?.NextPayment != null)
            {
                // HasPastDue is always false by this point, since the true case returned above, so
                // this reduces to NextPayment.Visible.
                HasBillingNextPayment = !HasPastDue && _activitySummary?.NextPayment?.Visible == true;

                if (HasBillingNextPayment)
                {
                    // The last argument is true only when the current balance is above zero; a
                    // null Current gives false.
                    AddNextPaymentViewModel = AddNextPaymentViewModel.NewInstance(
                        LocalDisposables,
                        _activitySummary?.NextPayment,
                        _activitySummary?.AccountBalanceSummary?.Current > 0);
                }
            }
        }

        /// <summary>
        /// Starts every service call without awaiting, so they run concurrently until LoadData
        /// awaits the list. The Orders flag adds the orders call; the OTMP flag chooses between the
        /// has-any plus recent-overview calls and the deprecated full overview list.
        /// </summary>
        private void SetupBillingVMLoadTasks()
        {
            _currentBillSummaryTask = _billingService.GetCurrentBillStatement();
            _autoPaymentMethodTask = _mobilePaymentMethodService.GetAutoPaymentMethod();
            _activitySummaryTask = _billingService.GetActivitySummary();

            if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.Orders))
            {
                _ordersTask = _billingService.GetAllOrders();
            }

            if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.OTMP))
            {
                _hasHistoricStatementsTask = _billingService.HasAnyHistoricalStatements();
                // Catches only exceptions thrown while starting the call, leaving
                // _recentHistoricStatementsTask unchanged; faults inside the returned task surface
                // later when its Result is read.
                try
                {
                    _recentHistoricStatementsTask = _billingService.GetRecentHistoricalStatementOverview();
                }
                catch (Exception ex)
                {
                    Logger.Error(TAG, "Error in GetRecentHistoricalStatementOverview: ", ex);
                }
            }
            else
            {
                _historicStatementsTask = _billingService.GetHistoricBillStatementOverviews_Deprecated();
            }

            // Listed in a fixed order; entries for branches not taken are passed as null.
            _billingVMLoadTasks.SetupTasks(new List<Task>
            {
                _currentBillSummaryTask,
                _autoPaymentMethodTask,
                _activitySummaryTask,
                _ordersTask,
                _hasHistoricStatementsTask,
                _recentHistoricStatementsTask,
                _historicStatementsTask
            });
        }
    }
}
